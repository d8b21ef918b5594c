/// \file
/// \brief AreaManager.csのソース
/// \version	1.1.0.0
/// \since		1.0.0.0

using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Microsoft.Win32;
using GALBETEC.TextHelperLib;
using GALBETEC.StreamingSDK.PADStruct;
using GALBETEC.StreamingSDK.Exception;
using GALBETEC.StreamingSDK.PADAreaManage;
using GALBETEC.StreamingManager.AppInfoManageLib.Integration;

namespace GALBETEC.StreamingSDK.PADAreaManage
{
	/// \brief PADマネージャークラス
	///
	/// \since  1.0.0.0
	public class AreaManager
	{
		/// \brief リソースのパス
		///
		/// \since  1.0.0.0
		private TextHelper m_hepler;

		/// \brief PADデータ
		///
		/// \since  1.0.0.0
		private PADManage m_padData = null;

		#region 建設

		/// \brief コンストラクタ
		///
		/// \since  1.0.0.0
		///
		public AreaManager()
		{
			m_hepler = TextHelper.GetInstance(Path.Combine(TextHelper.CommonProgramFiles, @"settings\res\GALBETEC.StreamingSDK.PADAreaManage.ini"));
		}
		
		#endregion

		#region 属性: 初期化 / 取得系

		/// <summary>PAD マネージャの初期化</summary>
		///
		/// <param name="applicationName">アプリケーション名</param>
		/// <param name="companyName">会社名</param>
		/// <param name="sheetName">シート名</param>
		///
		public bool Initialize(string applicationName, string companyName, string sheetName)
		{
			if ( null == applicationName )
				throw new ArgumentNullException("applicationName");

			if ( null == companyName )
				throw new ArgumentNullException("companyName");

			if ( null == sheetName )
				throw new ArgumentNullException("sheetName");

			ApplicationInfo appInfo = Load();
			if ( null == appInfo )
				return false;

			if ( false == ReadPadFile(appInfo, applicationName, companyName, sheetName) )
				return false;

			return true;
		}

		/// <summary>PAD マネージャの初期化</summary>
		/// <param name="padFilePath">ファイルパス</param>
		public bool Initialize(string padFilePath)
		{
			if (padFilePath == null)
				throw new ArgumentNullException("padFilePath");

			if (File.Exists(padFilePath) == false)
				return false;

			m_padData = new PADManage();
			m_padData.ReadPADFile(padFilePath);

			return true;
		}

		/// <summary>PAD 上の全アドレスを取得する</summary>
		///
		/// <returns>PADのページアドレスのコレクションを返す</returns>
		///
		public string[] GetPageAddress()
		{
			if ( null == m_padData )
				return new string[]{};

			return m_padData.GetPageAddress();
		}

		/// <summary>指定された page の全ユーザーエリアを取得する</summary>
		///
		/// <param name="pageAddress">ページアドレス</param>
		/// <returns>ユーザーエリアのコレクションを返す</returns>
		/// <exception cref="System.ArgumentNullException">pageAddress が null の場合</exception>
		///
		public UserArea[] GetUserAreas(string pageAddress)
		{
			if ( null == pageAddress )
				throw new ArgumentNullException("pageAddress");

			if ( null == m_padData )
				return new UserArea[]{};

			User_area[] uarProps = m_padData.GetUserAreas(pageAddress);
			List<UserArea> uars = new List<UserArea>();
			foreach ( User_area prop in uarProps ) {
				uars.Add( new UserArea(prop) );
			}
			return uars.ToArray();
		}

		/// <summary>指定された page の全ユーザーエリアを取得する</summary>
		///
		/// <param name="pageAddress">ページアドレス</param>
		/// <param name="addressType">アドレスのタイプ</param>
		/// <returns>ユーザーエリアのコレクションを返す</returns>
		/// <exception cref="System.ArgumentNullException">pageAddress が null の場合</exception>
		/// <exception cref="System.ArgumentException">addressType に不適切な種別が指定された場合</exception>
		///
		public UserArea[] GetUserAreas(string pageAddress, AddressJudgeType addressType)
		{
			if ( null == pageAddress )
				throw new ArgumentNullException("pageAddress");

			if ( null == m_padData )
				return new UserArea[]{};

			User_area[] uarProps = m_padData.GetUserAreas(pageAddress, addressType);
			List<UserArea> uarList = new List<UserArea>();
			foreach ( User_area prop in uarProps ) {
				uarList.Add( new UserArea(prop) );
			}
			return uarList.ToArray();
		}

		/// <summary>PAD のアプリケーション情報を取得する</summary>
		///
		/// <returns>アプリケーション情報のコレクションを返す</returns>
		///
		public AppInfo[] GetPADApplicationInfo()
		{
			if ( null == m_padData )
				return new AppInfo[]{};

			app_info[] appInfoProps = m_padData.GetPADApplicationInfo();
			List<AppInfo> appInfoList = new List<AppInfo>();
			foreach ( app_info prop in appInfoProps ) {
				appInfoList.Add( new AppInfo(prop) );
			}
			return appInfoList.ToArray();
		}

		/// <summary>指定された page のアプリケーション情報を取得する</summary>
		///
		/// <param name="pageAddress">ページアドレス</param>
		/// <returns>アプリケーション情報を返す</returns>
		/// <exception cref="System.ArgumentNullException">pageAddress が null の場合</exception>
		///
		public AppInfo[] GetPageApplicationInfo(string pageAddress)
		{
			if ( null == pageAddress )
				throw new ArgumentNullException("pageAddress");

			if ( null == m_padData )
				return new AppInfo[]{};

			app_info[] appInfoProps = m_padData.GetPageApplicationInfo(pageAddress);
			List<AppInfo> appInfoList = new List<AppInfo>();
			foreach ( app_info prop in appInfoProps ) {
				appInfoList.Add( new AppInfo(prop) );
			}
			return appInfoList.ToArray();
		}

		/// <summary>指定された page のアプリケーション情報を取得する</summary>
		///
		/// <param name="pageAddress">ページアドレス</param>
		/// <param name="addressType">アドレスのタイプ</param>
		///
		public AppInfo[] GetPageApplicationInfo(string pageAddress, AddressJudgeType addressType)
		{
			if ( null == pageAddress )
				throw new ArgumentNullException("pageAddress");

			if ( null == m_padData )
				return new AppInfo[]{};

			app_info[] appInfoProps = m_padData.GetPageApplicationInfo(pageAddress, addressType);
			List<AppInfo> appInfoList = new List<AppInfo>();
			foreach ( app_info prop in appInfoProps ) {
				appInfoList.Add( new AppInfo(prop) );
			}
			return appInfoList.ToArray();
		}

		#endregion

		#region 属性: 座標チェック

		/// <summary>座標にある全ユーザーエリアを取得する</summary>
		///
		/// <param name="pageAddress">ページアドレス</param>
		/// <param name="xs">X座標のコレクション</param>
		/// <param name="ys">Y座標のコレクション</param>
		/// <param name="type">ユーザーエリア判定種別</param>
		/// <returns>判定した座標にあるユーザーエリアのコレクションを返す</returns>
		/// <exception cref="System.ArgumentNullException">pageAddress / xs / ys が null の場合</exception>
		/// <exception cref="System.ArgumentException">xs と ys の数が違う場合</exception>
		/// <exception cref="System.ArgumentException">type に不適切な種別が指定された場合</exception>
		///
		public UserArea[] CheckUserAreas(string pageAddress, int[] xs, int[] ys, JudgeType type)
		{
			if ( null == pageAddress )
				throw new ArgumentNullException("pageAddress");

			if ( null == xs )
				throw new ArgumentNullException("xs");

			if ( null == ys )
				throw new ArgumentNullException("ys");

			if ( xs.Length != ys.Length )
				throw new ArgumentException("xs and ys");

			if ( null == m_padData )
				return new UserArea[]{};

			User_area[] uarProps = null;

			uarProps = m_padData.CheckUserAreas(pageAddress, xs, ys, type);

			if ( null == uarProps ) {
				throw new ArgumentException("type");
			}

			List<UserArea> uarList = new List<UserArea>();
			foreach ( User_area prop in uarProps ) {
				uarList.Add( new UserArea(prop) );
			}
			return uarList.ToArray();
		}

		/// <summary>座標にある全ユーザーエリアを取得する</summary>
		///
		/// <param name="pageAddress">ページアドレス</param>
		/// <param name="xs">X座標のコレクション</param>
		/// <param name="ys">Y座標のコレクション</param>
		/// <param name="strokeType">ストローク判定種別</param>
		/// <param name="addressType">アドレス種別</param>
		/// <param name="effectiveRatio">ユーザーエリア内ストローク占有率の下限</param>
		/// <returns>判定した座標にあるユーザーエリアのコレクションを返す</returns>
		/// <exception cref="System.ArgumentNullException">pageAddress / xs / ys が null の場合</exception>
		/// <exception cref="System.ArgumentException">xs と ys の数が違う場合</exception>
		/// <exception cref="System.ArgumentException">strokeType に不適切な種別が指定された場合</exception>
		/// <exception cref="System.ArgumentException">effectiveRatio が 1 ～ 100 の範囲外の場合</exception>
		///
		public UserArea[] CheckUserAreas(string pageAddress, int[] xs, int[] ys, JudgeType strokeType, AddressJudgeType addressType, int effectiveRatio)
		{
			if ( null == pageAddress )
				throw new ArgumentNullException("pageAddress");

			if ( null == xs )
				throw new ArgumentNullException("xs");

			if ( null == ys )
				throw new ArgumentNullException("ys");

			if ( xs.Length != ys.Length )
				throw new ArgumentException("xs and ys");

			if ( 1 > effectiveRatio )
				throw new ArgumentOutOfRangeException("effectiveRatio");

			if ( 100 < effectiveRatio )
				throw new ArgumentOutOfRangeException("effectiveRatio");

			if ( null == m_padData )
				return new UserArea[]{};

			User_area[] uarProps = null;

			uarProps = m_padData.CheckUserAreas(pageAddress, xs, ys, strokeType, addressType, effectiveRatio);

			if ( null == uarProps ) {
				throw new ArgumentException("strokeType");
			}

			List<UserArea> uarList = new List<UserArea>();
			foreach ( User_area prop in uarProps ) {
				uarList.Add( new UserArea(prop) );
			}
			return uarList.ToArray();
		}

		/// <param name="pageAddress">ページアドレス</param>
		/// <param name="xs">X座標のコレクション</param>
		/// <param name="ys">Y座標のコレクション</param>
		/// <param name="strokeType">ストローク判定種別</param>
		/// <param name="addressType">アドレス種別</param>
		/// <returns>判定した座標にあるユーザーエリアのコレクションを返す</returns>
		/// <exception cref="System.ArgumentNullException">pageAddress / xs / ys が null の場合</exception>
		/// <exception cref="System.ArgumentException">xs と ys の数が違う場合</exception>
		/// <exception cref="System.ArgumentException">strokeType に不適切な種別が指定された場合</exception>
		///
		public UserArea[] CheckUserAreas(string pageAddress, int[] xs, int[] ys, JudgeType strokeType, AddressJudgeType addressType)
		{
			if ( null == pageAddress )
				throw new ArgumentNullException("pageAddress");

			if ( null == xs )
				throw new ArgumentNullException("xs");

			if ( null == ys )
				throw new ArgumentNullException("ys");

			if ( xs.Length != ys.Length )
				throw new ArgumentException("xs and ys");

			if ( null == m_padData )
				return new UserArea[]{};

			User_area[] uarProps = null;

			uarProps = m_padData.CheckUserAreas(pageAddress, xs, ys, strokeType, addressType);

			if ( null == uarProps ) {
				throw new ArgumentException("strokeType");
			}

			List<UserArea> uarList = new List<UserArea>();
			foreach ( User_area prop in uarProps ) {
				uarList.Add( new UserArea(prop) );
			}
			return uarList.ToArray();
		}

		/// <summary>座標にある全ユーザーエリアを取得する</summary>
		///
		/// <param name="pageAddress">ページアドレス</param>
		/// <param name="x">X座標</param>
		/// <param name="y">Y座標</param>
		/// <returns>判定した座標にあるユーザーエリアのコレクションを返す</returns>
		/// <exception cref="System.ArgumentNullException">pageAddress が null の場合</exception>
		///
		public UserArea[] CheckUserAreas(string pageAddress, int x, int y)
		{
			if ( null == pageAddress )
				throw new ArgumentNullException("pageAddress");

			if ( null == m_padData )
				return new UserArea[]{};

			User_area[] uarProps = m_padData.CheckUserAreas(pageAddress, x, y);

			List<UserArea> uarList = new List<UserArea>();
			foreach ( User_area prop in uarProps ) {
				uarList.Add( new UserArea(prop) );
			}
			return uarList.ToArray();
		}

		/// <summary>アドレスを確認して座標にある全ユーザーエリアを取得する</summary>
		///
		/// <param name="pageAddress">ページアドレス</param>
		/// <param name="x">X座標</param>
		/// <param name="y">Y座標</param>
		/// <param name="addressType">アドレスのタイプ</param>
		/// <returns>判定した座標にあるユーザーエリアのコレクションを返す</returns>
		/// <exception cref="System.ArgumentNullException">pageAddress が null の場合</exception>
		/// <exception cref="System.ArgumentException">addressType に不適切な種別が指定された場合</exception>
		///
		public UserArea[] CheckUserAreas(string pageAddress, int x, int y, AddressJudgeType addressType)
		{
			if ( null == pageAddress )
				throw new ArgumentNullException("pageAddress");

			if ( null == m_padData )
				return new UserArea[]{};

			User_area[] uarProps = m_padData.CheckUserAreas(pageAddress, x, y, addressType);

			List<UserArea> uarList = new List<UserArea>();
			foreach ( User_area prop in uarProps ) {
				uarList.Add( new UserArea(prop) );
			}
			return uarList.ToArray();
		}

		/// <summary>座標にある全ユーザーエリアを取得する</summary>
		///
		/// <param name="x">X座標</param>
		/// <param name="y">Y座標</param>
		/// <returns>判定した座標にあるユーザーエリアのコレクションを返す</returns>
		///
		public UserArea[] CheckUserAreas(int x, int y)
		{
			if ( null == m_padData )
				return new UserArea[]{};

			User_area[] uarProps = m_padData.CheckUserAreas(x, y);

			List<UserArea> uarList = new List<UserArea>();
			foreach ( User_area prop in uarProps ) {
				uarList.Add( new UserArea(prop) );
			}
			return uarList.ToArray();
		}

		#endregion

		#region PAD情報の読み込み

		/// <summary>アプリケーション情報ファイルを読み込む</summary>
		/// <param name="applicationName">アプリケーション名</param>
		/// <param name="companyName">会社名</param>
		/// <param name="sheetName">シート名</param>
		///
		private bool ReadPadFile(ApplicationInfo appinfo, string applicationName, string companyName, string sheetName )
		{
			ApplicationData appdata = appinfo.GetApplication(applicationName, companyName);
			if ( null == appdata )
				return false;

			SheetData sheetdata = appdata.GetSheet(sheetName);
			if ( null == sheetdata )
				return false;

			if ( null == sheetdata.pad )
				return false;

			if ( false == File.Exists(sheetdata.pad) )
				return false;

			m_padData = new PADManage();
			m_padData.ReadPADFile(sheetdata.pad);

			return true;
		}

		/// <summary>情報を読み込む</summary>
		///
		/// <returns>アプリケーション情報を返す</returns>
		///
		private ApplicationInfo Load()
		{
			ApplicationInfo appinfo = null;
			string path = "";

			try {
				using ( RegistryKey pLocalMachine = Registry.LocalMachine )
				{
					using (RegistryKey pKey = pLocalMachine.OpenSubKey(@"Software\IXVONO\GALBETEC\settings"))
					{
						if ( pKey != null ) {
							object value = pKey.GetValue("AppInfoManageFilePath");
							path = Convert.ToString(value);
						}	
					}
				}

				{
					XmlSerializer s = new XmlSerializer(typeof(ApplicationInfo));

					using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read))
					using (StreamReader sr = new StreamReader(fs, System.Text.Encoding.GetEncoding(@"UTF-8")))
					{
						appinfo = (ApplicationInfo)s.Deserialize(sr);
					}
				}
			} catch {
				ErrorInfo errinfo = new ErrorInfo(
					m_hepler.GetExceptionText("ERROR_READ_APPINFO"),
					m_hepler.GetExceptionText("ERROR_READ_APPINFO_INFO")
				);

				errinfo.setErrorInfo(
					m_hepler.GetExceptionText("ADDINFO_FILEPATH"),
					path
				);

				throw new AppInstUtilException(errinfo);
			}

			return appinfo;
		}

		#endregion
	}

	/// \brief ユーザーエリアラッパー
	///
	/// \since  1.0.0.0
	public class UserArea
	{
		/// \brief ユーザーエリアの情報
		///
		/// \since  1.0.0.0
		private User_area m_userarea;

		#region 建設

		/// \brief コンストラクタ
		/// \param  newValue    ユーザーエリア情報
		///
		/// \since  1.0.0.0
		internal UserArea(User_area newValue)
		{
			m_userarea = newValue;
		}

		/// \brief ユーザーエリアを設定する
		/// \param  newValue    ユーザーエリア情報
		///
		/// \since  1.0.0.0
		internal void SetUserArea(User_area newValue)
		{
			m_userarea = newValue;
		}

		#endregion

		#region 属性

		/// \brief ユーザーエリアの左座標
		///   コレクト後のユーザーエリアの左座標
		/// \return int	    ユーザーエリアの左座標
		///
		/// \since  1.0.0.0
		public int correct_left
		{
			get { return m_userarea.correctLeft; }
		}

		/// \brief ユーザーエリアの上座標
		///   コレクト後のユーザーエリアの上座標
		/// \return int	    ユーザーエリアの上座標
		///
		/// \since  1.0.0.0
		public int correct_top
		{
			get { return m_userarea.correctTop; }
		}

		/// \brief ユーザーエリアの下座標
		///   コレクト後のユーザーエリアの下座標
		/// \return int	    ユーザーエリアの下座標
		///
		/// \since  1.0.0.0
		public int correct_bottom
		{
			get { return m_userarea.correctBottom; }
		}

		/// \brief ユーザーエリアの右座標
		///   コレクト後のユーザーエリアの右座標
		/// \return int	    ユーザーエリアの右座標
		///
		/// \since  1.0.0.0
		public int correct_right
		{
			get { return m_userarea.correctRight; }
		}

		/// \brief 座標のオフセットX
		///    補正エリアの射影オフセット値を出したもの。
		///    計算式：補正エリアの座標 - ユーザーエリア座標
		/// \return int	    座標のオフセットX
		///
		/// \since  1.0.0.0
		public int offsetLeft
		{
			get { return m_userarea.correctLeft - m_userarea.left; }
		}

		/// \brief 座標のオフセットY
		///    補正エリアの射影オフセット値を出したもの。
		///    計算式：補正エリアの座標 - ユーザーエリア座標
		/// \return int	    座標のオフセットY
		///
		/// \since  1.0.0.0
		public int offsetTop
		{
			get { return m_userarea.correctTop - m_userarea.top; }
		}

		/// \brief 描画エリアのXY座標の差
		/// \return int	    座標のオフセットX
		///
		/// \since  1.0.0.0
		public int offsetDrawingAreaX
		{
			get { return m_userarea.drawingareaOffsetX; }
		}

		/// \brief 描画エリアのXY座標の差
		/// \return int	    座標のオフセットY
		///
		/// \since  1.0.0.0
		public int offsetDrawingAreaY
		{
			get { return m_userarea.drawingareaOffsetY; }
		}

		/// \brief ユーザーエリアの左座標
		/// \return int	    ユーザーエリアの左座標
		///
		/// \since  1.0.0.0
		public int left
		{
			get { return m_userarea.left; }
		}

		/// \brief ユーザーエリアの上座標
		/// \return int	    ユーザーエリアの上座標
		///
		/// \since  1.0.0.0
		public int top
		{
			get { return m_userarea.top; }
		}

		/// \brief ユーザーエリアの幅
		/// \return int	    ユーザーエリアの幅
		///
		/// \since  1.0.0.0
		public int width
		{
			get { return m_userarea.width; }
		}

		/// \brief ユーザーエリアの高さ
		/// \return int	    ユーザーエリアの高さ
		///
		/// \since  1.0.0.0
		public int height
		{
			get { return m_userarea.height; }
		}

		/// \brief ユーザーエリアの下座標
		/// \return int	    ユーザーエリアの下座標
		///
		/// \since  1.0.0.0
		public int bottom
		{
			get { return m_userarea.bottom; }
		}

		/// \brief ユーザーエリアの右座標
		/// \return int	    ユーザーエリアの右座標
		///
		/// \since  1.0.0.0
		public int right
		{
			get { return m_userarea.right; }
		}

		/// \brief ユーザーエリアの名前
		/// \return String	ユーザーエリア名
		///
		/// \since  1.0.0.0
		public string name
		{
			get { return m_userarea.name; }
		}

		/// \brief ユーザーエリアのアプリ情報
		///
		/// \since  1.0.0.0
		public AppInfo[] application_info
		{
			get
			{
				List<AppInfo> appInfoList = new List<AppInfo>();
				foreach ( app_info prop in m_userarea.application_info ) {
					appInfoList.Add( new AppInfo(prop) );
				}
				return appInfoList.ToArray();
			}
		}
		#endregion
	}

	/// \brief アプリケーション情報ラッパー
	///
	/// \since  1.0.0.0
	public class AppInfo
	{
		/// \brief アプリケーション情報
		///
		/// \since  1.0.0.0
		private app_info m_appinfo;

		#region 建設

		/// \brief コンストラクタ
		/// \param  newValue    アプリ情報
		///
		/// \since  1.0.0.0
		internal AppInfo(app_info newValue)
		{
			m_appinfo = newValue;
		}

		#endregion

		#region 属性

		/// \brief アプリケーション情報の名前
		/// \return String	アプリケーション情報の名前
		///
		/// \since  1.0.0.0
		public string name
		{
			get { return m_appinfo.name; }
		}

		/// \brief アプリケーション情報の値
		/// \return String	アプリケーション情報の値
		///
		/// \since  1.0.0.0
		public string value
		{
			get { return m_appinfo.value; }
		}

		#endregion
	}
}
