using System;
using System.IO;
using System.Threading;

using GALBETEC.StreamingSDK.Exception;
using GALBETEC.StreamingManager.AppInfoManageLib.Integration;
using System.Diagnostics;
using GALBETEC.TextHelperLib;
using Microsoft.Win32;
using GALBETEC.StreamingManager.AppInfoManageLib.Common.Utility;
using FileNotFoundException = GALBETEC.StreamingSDK.Exception.FileNotFoundException;

namespace GALBETEC.StreamingManager
{
	public sealed class ApplicationManager
	{
		private string m_AppInfoFilePath;
		private AppInfoManager clsAppInfoManageFile;
		private TextHelper m_hepler;

		private void CheckPageAddress(string checkValue)
		{
			var exceptionMessage = m_hepler.GetExceptionText( "CHECK_PAGEADDRESS_FORMAT" );

			try
			{
				var splitValue = checkValue.Split( ',' );

				if (splitValue.Length > 256)
				{
					throw new Exception( m_hepler.GetExceptionText( "CHECK_PAGEADDRESS_ADD_LIMIT" ) );
				}

				foreach (string pageAddress in splitValue)
				{
					CheckPageAddressFormat( pageAddress );
				}
			}
			catch (Exception e)
			{
				ErrorInfo errInfo = new ErrorInfo(exceptionMessage, e.Message);
				errInfo.setErrorInfo(exceptionMessage, checkValue);
				throw new DataFormatException(errInfo);
			}

			return;
		}

		private void CheckApplicationName(string checkValue)
		{
			var exceptionMessage = m_hepler.GetExceptionText( "CHECK_APPNAME_FORMAT" );

			if (checkValue == null)
			{
			    var errInfo = new ErrorInfo( exceptionMessage, m_hepler.GetExceptionText( "CHECK_APPNAME_NULL" ) );
				errInfo.setErrorInfo(exceptionMessage, checkValue);
				throw new DataFormatException(errInfo);
			}

			if (checkValue.Length == 0)
			{
			    var errInfo = new ErrorInfo( exceptionMessage, m_hepler.GetExceptionText( "CHECK_APPNAME_NULL" ) );
				errInfo.setErrorInfo(exceptionMessage, checkValue);
				throw new DataFormatException(errInfo);
			}

			if (50 < checkValue.Length)
			{
				ErrorInfo errInfo = new ErrorInfo(exceptionMessage, string.Format(m_hepler.GetExceptionText("CHECK_APPNAME_LENGTH_LIMIT"), 50));
				errInfo.setErrorInfo(exceptionMessage, checkValue);
				throw new DataFormatException(errInfo);
			}

			if (checkValue.Contains("<") || checkValue.Contains(">") || checkValue.Contains("&") || checkValue.Contains("\""))
			{
				ErrorInfo errInfo = new ErrorInfo(exceptionMessage, m_hepler.GetExceptionText("CHECK_APPNAME_INVALID_CHARACTER"));
				errInfo.setErrorInfo(exceptionMessage, checkValue);
				throw new DataFormatException(errInfo);
			}
			return;
		}

		private void CheckCompanyName(string checkValue)
		{
			var exceptionMessage = m_hepler.GetExceptionText( "CHECK_COMPANY_FORMAT" );

			if (checkValue == null)
			{
				ErrorInfo errInfo = new ErrorInfo(exceptionMessage, m_hepler.GetExceptionText("CHECK_COMPANY_NULL"));
				errInfo.setErrorInfo(exceptionMessage, checkValue);
				throw new DataFormatException(errInfo);
			}

			if (checkValue.Length == 0)
			{
				ErrorInfo errInfo = new ErrorInfo(exceptionMessage, m_hepler.GetExceptionText("CHECK_COMPANY_NULL"));
				errInfo.setErrorInfo(exceptionMessage, checkValue);
				throw new DataFormatException(errInfo);
			}

			if (50 < checkValue.Length)
			{
				ErrorInfo errInfo = new ErrorInfo(exceptionMessage, string.Format(m_hepler.GetExceptionText("CHECK_COMPANY_LENGTH_LIMIT"), 50));
				errInfo.setErrorInfo(exceptionMessage, checkValue);
				throw new DataFormatException(errInfo);
			}

			if (checkValue.Contains("<") || checkValue.Contains(">") || checkValue.Contains("&") || checkValue.Contains("\""))
			{
				ErrorInfo errInfo = new ErrorInfo(exceptionMessage, m_hepler.GetExceptionText("CHECK_COMPANY_INVALID_CHARACTER"));
				errInfo.setErrorInfo(exceptionMessage, checkValue);
				throw new DataFormatException(errInfo);
			}
			return;
		}

		private void CheckSheetName(string checkValue)
		{
			var exceptionMessage = m_hepler.GetExceptionText( "CHECK_SHEET_FORMAT" );

			if (checkValue == null)
			{
				ErrorInfo errInfo = new ErrorInfo(exceptionMessage, m_hepler.GetExceptionText("CHECK_SHEET_NULL"));
				errInfo.setErrorInfo(exceptionMessage, checkValue);
				throw new DataFormatException(errInfo);
			}

			if (checkValue.Length == 0)
			{
				ErrorInfo errInfo = new ErrorInfo(exceptionMessage, m_hepler.GetExceptionText("CHECK_SHEET_NULL"));
				errInfo.setErrorInfo(exceptionMessage, checkValue);
				throw new DataFormatException(errInfo);
			}

			if (50 < checkValue.Length)
			{
				ErrorInfo errInfo = new ErrorInfo(exceptionMessage, string.Format(m_hepler.GetExceptionText("CHECK_SHEET_LENGTH_LIMIT"), 50));
				errInfo.setErrorInfo(exceptionMessage, checkValue);
				throw new DataFormatException(errInfo);
			}

			if (checkValue.Contains("<") || checkValue.Contains(">") || checkValue.Contains("&") || checkValue.Contains("\""))
			{
				ErrorInfo errInfo = new ErrorInfo(exceptionMessage, m_hepler.GetExceptionText("CHECK_SHEET_INVALID_CHARACTER"));
				errInfo.setErrorInfo(exceptionMessage, checkValue);
				throw new DataFormatException(errInfo);
			}
			return;
		}

		private void CheckApplicationPath(string checkValue)
		{
			var exceptionMessage = m_hepler.GetExceptionText( "CHECK_APPPATH_FORMAT" );

			if (255 < checkValue.Length)
			{
				ErrorInfo errInfo = new ErrorInfo(exceptionMessage, string.Format(m_hepler.GetExceptionText("CHECK_APPPATH_LENGTH_LIMIT"), 255));
				errInfo.setErrorInfo(exceptionMessage, checkValue);
				throw new DataFormatException(errInfo);
			}

			if (!File.Exists(checkValue))
			{
                Trace.WriteLine( m_hepler.GetExceptionText( "CHECK_APPPATH_EXISTS" ) );
            } 
			return;
		}

		private void CheckAFTFilePath(string checkValue)
		{
			var exceptionMessage = m_hepler.GetExceptionText( "CHECK_AFTFILE_FORMAT" );

			if (255 < checkValue.Length)
			{
				ErrorInfo errInfo = new ErrorInfo(exceptionMessage, string.Format(m_hepler.GetExceptionText("CHECK_AFTFILE_LENGTH_LIMIT"), 255));
				errInfo.setErrorInfo(exceptionMessage, checkValue);
				throw new DataFormatException(errInfo);
			}

			if (!(File.Exists(checkValue)))
			{
				ErrorInfo errInfo = new ErrorInfo(exceptionMessage, m_hepler.GetExceptionText("CHECK_AFTFILE_EXISTS"));
				errInfo.setErrorInfo(exceptionMessage, checkValue);
				throw new FileNotFoundException(errInfo);
			}
			return;
		}

		private void CheckPADFilePath(string checkValue)
		{
			var exceptionMessage = m_hepler.GetExceptionText( "CHECK_PADFILE_FORMAT" );

			if (255 < checkValue.Length)
			{
				ErrorInfo errInfo = new ErrorInfo(exceptionMessage, string.Format(m_hepler.GetExceptionText("CHECK_PADFILE_LENGTH_LIMIT"), 255));
				errInfo.setErrorInfo(exceptionMessage, checkValue);
				throw new DataFormatException(errInfo);
			}

			if (!(File.Exists(checkValue)))
			{
				ErrorInfo errInfo = new ErrorInfo(exceptionMessage, m_hepler.GetExceptionText("CHECK_PADFILE_EXISTS"));
				errInfo.setErrorInfo(exceptionMessage, checkValue);
				throw new FileNotFoundException(errInfo);
			}
			return;
		}

		private void CheckPageAddressFormat(string checkValue)
		{
			int tmp;
			int[] VALUE_MAX = new int[] { 9999, 99999, 9999, 9999 };
			bool firstFlg = true;

			string[] splitValue = checkValue.Split('.');

			if (splitValue.Length != 4)
			{
				throw new Exception( m_hepler.GetExceptionText( "CHECK_PAGEADDRESS_FORMAT_STYLE" ) );
			}

			for (int ii = 3; 0 <= ii; ii--)
			{
				if ((1 == splitValue[ii].Length) && ("*" == splitValue[ii]))
				{
					if (false == firstFlg)
					{
						throw new Exception( m_hepler.GetExceptionText( "CHECK_PAGEADDRESS_FORMAT_STYLE" ) );
					}
					continue;
				}

				try
				{
					tmp = int.Parse(splitValue[ii]);
				}
				catch
				{
					throw new Exception( m_hepler.GetExceptionText( "CHECK_PAGEADDRESS_FORMAT_STYLE" ) );
				}

				if (tmp <= VALUE_MAX[ii])
				{
					firstFlg = false;
					continue;
				}

				throw new Exception( m_hepler.GetExceptionText( "CHECK_PAGEADDRESS_FORMAT_STYLE" ) );
			}
			return;
		}

		public ApplicationManager()
		{
			try
			{
				m_hepler = TextHelper.GetInstance( Path.Combine( TextHelper.CommonProgramFiles, @"settings\res\GALBETEC.StreamingManager.ini" ) );
                clsAppInfoManageFile = new AppInfoManager();
                clsAppInfoManageFile.Load();
                m_AppInfoFilePath = clsAppInfoManageFile.ApplicationInfoFilePath;
			}
			catch (RegistryNotFoundException e)
			{
				throw e;
			}
			catch (AppInstUtilException e)
			{
				throw e;
			}
			catch
			{
				ErrorInfo errInfo = new ErrorInfo(
					m_hepler.GetExceptionText( "ERROR_READ_APPINFO" ),
					m_hepler.GetExceptionText( "ERROR_READ_APPINFO_INFO" ) );
                errInfo.setErrorInfo( m_hepler.GetExceptionText( "ADDINFO_FILEPATH" ), m_AppInfoFilePath );
                throw new AppInstUtilException( errInfo );
			}
			return;
		}

		private void Commit(bool restartOption)
		{
			try
			{
				clsAppInfoManageFile.Save();

				if (restartOption)
				{
					RestartPenDriver();
				}
			}
			catch
			{
				ErrorInfo errInfo = new ErrorInfo(
					m_hepler.GetExceptionText( "ERROR_WRITE_APPINFO" ),
					m_hepler.GetExceptionText( "ERROR_WRITE_APPINFO_INFO" ) );
                errInfo.setErrorInfo( m_hepler.GetExceptionText( "ADDINFO_FILEPATH" ), m_AppInfoFilePath );
                throw new AppInstUtilException( errInfo );
			}
			return;
		}


		/// <summary>
		/// Register an application and return the result.
		/// </summary>
		/// <param name="ApplicationName">Application name</param>
		/// <param name="CompanyName">Company name</param>
		/// <param name="ApplicationPath">Application path</param>
		/// <param name="ApplicationStartOption">Application start option</param>
		/// <returns>
		/// True :The application has been registered.<br/>
		/// False :The application has already been registered.
		/// </returns>
		/// <exception cref="AppInstUtilException">
		/// AppInstUtilException is thrown when an error occurs while processing
		/// The following conditions are supposed.<br/>
		/// 1: ApplicationInfo.xml file has not been created<br/>
		/// 2: The file cannot be written<br/>
		/// </exception>
		/// <example>
		/// This code example creates and displays a new application instance of the ApplicationManager class.
		/// <code>
		/// using System;
		/// using GALBETEC.StreamingManager;
		/// namespace SampleNameSpace
		/// {
		///   class Smaple
		///   {
		///     static void Main(string[] args)
		///     {
		///       string appName = "TestApp";
		///       string companyName = "TestCompany";
		///       string sheetName = "TestSheet";
		///       string appPath = @"..\calculator.exe";
		///       string aftPath = @"..\testaft.aft";
		///       string padPath = @"..\testpad.pad";
		///       string pageAddress = "1.2.*.*,3.4.*.*";
		///
		///       try
		///       {
		///         ApplicationManager appMng = new ApplicationManager();
		///
		///         appMng.RegisterApplication(appName, companyName, appPath, false);
		///
		///         appMng.AddPageAddress(appName, companyName, sheetName, pageAddress, false);
		///         appMng.UpdateAFT(appName, companyName, sheetName, aftPath);
		///         appMng.UpdatePAD(appName, companyName, sheetName, padPath);
		///       }
		///       catch (Exception ex)
		///       {
		///         Console.WriteLine(ex);
		///       }
		///     }
		///   }
		/// }
		/// </code>
		/// </example>

		public bool RegisterApplication(string ApplicationName, string CompanyName, string ApplicationPath, bool ApplicationStartOption)
		{
			CheckApplicationName(ApplicationName);
			CheckCompanyName(CompanyName);
			CheckApplicationPath(ApplicationPath);

			try
			{

				if (false == clsAppInfoManageFile.AddNewApplcation(ApplicationName, CompanyName, ApplicationPath, ApplicationStartOption))
				{
					return false;
				}
			}

			catch (SizeLimitApplicationException)
			{
				string paramName = m_hepler.GetExceptionText( "ADDINFO_PARAM_APPNAME" );
				string paramCompany = m_hepler.GetExceptionText( "ADDINFO_PARAM_COMPANY" );
				string paramPath = m_hepler.GetExceptionText( "ADDINFO_PARAM_APPPATH" );
				string paramOption = m_hepler.GetExceptionText( "ADDINFO_PARAM_APPSTARTUP_OPTION" );
                ErrorInfo errInfo = new ErrorInfo(
					m_hepler.GetExceptionText( "ERROR_APP_LIMIT" ),
					m_hepler.GetExceptionText( "ERROR_APP_LIMIT_INFO" ) );
				errInfo.setErrorInfo(
					paramName + "," + paramCompany + "," + paramPath + "," + paramOption,
					ApplicationName + "," + CompanyName + "," + ApplicationPath + "," + ApplicationStartOption
				);
				throw new SizeLimitApplicationException(errInfo);
			}
			catch (Exception e)
			{
				ErrorInfo errInfo = new ErrorInfo(
					m_hepler.GetExceptionText( "ERROR_UNKNOWN" ),
					m_hepler.GetExceptionText( "ERROR_UNKNOWN_INFO" ) );
                errInfo.setErrorInfo( 
                    m_hepler.GetExceptionText( "ERROR_SYSTEM_ERROR" ), 
                    e.Message );
                throw new AppInstUtilException( errInfo );
			}

			Commit( false );
			return true;
		}

		/// <summary>
		/// Check for registered applications.
		/// </summary>
		/// <param name="ApplicationName">Application name</param>
		/// <param name="CompanyName">Company name</param>
		/// <returns>
		/// True :The application has been registered.<br/>
		/// False :The application is not registered.
		/// </returns>
		/// <exception cref="AppInstUtilException">
		/// AppInstUtilException is thrown when an error occurs while processing
		/// The following conditions are supposed.<br/>
		/// 1: ApplicationInfo.xml file has not been created<br/>
		/// 2: There is no specified application name or company name<br/>
		/// </exception>
		/// <example>
		/// This code example creates and displays a new application instance of the ApplicationManager class.
		/// <code>
		/// using System;
		/// using GALBETEC.StreamingManager;
		/// namespace SampleNameSpace
		/// {
		///   class Smaple
		///   {
		///     static void Main(string[] args)
		///     {
		///       string appName = "TestApp";
		///       string companyName = "TestCompany";
		///       string appPath = @"..\calculator.exe";
		///       try
		///       {
		///         ApplicationManager appMng = new ApplicationManager();
		///
		///         if (appMng.IsEntryApplication(appName, companyName) == false)
		///         {
		///           appMng.RegisterApplication(appName, companyName, appPath, false);
		///         }
		///       }
		///       catch (Exception ex)
		///       {
		///         Console.WriteLine(ex);
		///       }
		///     }
		///   }
		/// }
		/// </code>
		/// </example>
		public bool IsEntryApplication(string ApplicationName, string CompanyName)
		{
			CheckApplicationName(ApplicationName);
			CheckCompanyName(CompanyName);

			try
			{
				return clsAppInfoManageFile.IsEntryApplication(ApplicationName, CompanyName);
			}
			catch (Exception e)
			{
				ErrorInfo errInfo = new ErrorInfo(
					m_hepler.GetExceptionText( "ERROR_UNKNOWN" ),
					m_hepler.GetExceptionText( "ERROR_UNKNOWN_INFO" ) );
                errInfo.setErrorInfo( 
                    m_hepler.GetExceptionText( "ERROR_SYSTEM_ERROR" ), 
                    e.Message );
                throw new AppInstUtilException( errInfo );
			}
		}

		/// <summary>
		/// Remove application.
		/// </summary>
		/// <param name="ApplicationName">Application name</param>
		/// <param name="CompanyName">Company name</param>
		/// <returns>
		/// True :Application deleted.<br/>
		/// False :No application with specified name.
		/// </returns>
		/// <exception cref="AppInstUtilException">
		/// AppInstUtilException is thrown when an error occurs while processing
		/// The following conditions are supposed.<br/>
		/// 1: ApplicationInfo.xml file has not been created<br/>
		/// 2: The file cannot be written<br/>
		/// </exception>
		/// <example>
		/// This code example creates and displays a new application instance of the ApplicationManager class.
		/// <code>
		/// using System;
		/// using GALBETEC.StreamingManager;
		/// namespace SampleNameSpace
		/// {
		///   class Smaple
		///   {
		///     static void Main(string[] args)
		///     {
		///       string appName = "TestApp";
		///       string companyName = "TestCompany";
		///
		///       try
		///       {
		///         ApplicationManager appMng = new ApplicationManager();
		///         appMng.DeleteApplication( appName, companyName );
		///       }
		///       catch (Exception ex)
		///       {
		///         Console.WriteLine(ex);
		///       }
		///     }
		///   }
		/// }
		/// </code>
		/// </example>
		public bool DeleteApplication(string ApplicationName, string CompanyName)
		{
			CheckApplicationName(ApplicationName);
			CheckCompanyName(CompanyName);

			try
			{
				if (false == clsAppInfoManageFile.DeteleApplication(ApplicationName, CompanyName))
				{
					return false;
				}
			}

			catch (Exception e)
			{
				ErrorInfo errInfo = new ErrorInfo(
					m_hepler.GetExceptionText( "ERROR_UNKNOWN" ),
					m_hepler.GetExceptionText( "ERROR_UNKNOWN_INFO" ) );
                errInfo.setErrorInfo( 
                    m_hepler.GetExceptionText( "ERROR_SYSTEM_ERROR" ), 
                    e.Message );
                throw new AppInstUtilException( errInfo );
			}

			Commit( false );
			return true;
		}

		/// <summary>
		/// Register the sheet name.
		/// </summary>
		/// <param name="ApplicationName">Application name</param>
		/// <param name="CompanyName">Company name</param>
		/// <param name="SheetName">Sheet name</param>
		/// <param name="AFTFilePath">AFT file path</param>
		/// <param name="PADFilePath">PAD file path</param>
		/// <returns>
		/// True :Sheet name is registered.<br/>
		/// False :The sheet name has already been registered.
		/// </returns>
		/// <exception cref="AppInstUtilException">
		/// AppInstUtilException is thrown when an error occurs while processing
		/// The following conditions are supposed.<br/>
		/// 1: ApplicationInfo.xml file has not been created<br/>
		/// 2: There is no specified application name or company name<br/>
		/// 3: The file cannot be written<br/>
		/// </exception>
		/// <exception cref="FileNotFoundException">
		/// FileNotFoundException is thrown when an error occurs while processing
		/// The following conditions are supposed.<br/>
		/// 1: The AFT or PAD file specified in parameters does not exist<br/>
		/// </exception>
		/// <example>
		/// This code example creates and displays a new application instance of the ApplicationManager class.
		/// <code>
		/// using System;
		/// using GALBETEC.StreamingManager;
		/// namespace SampleNameSpace
		/// {
		///   class Smaple
		///   {
		///     static void Main(string[] args)
		///     {
		///       string appName = "TestApp";
		///       string companyName = "TestCompany";
		///       string sheetName = "TestSheet";
		///       string aftPath = @"..\testaft.aft";
		///       string padPath = @"..\testpad.pad";
		///
		///       try
		///       {
		///         ApplicationManager appMng = new ApplicationManager();
		///
		///         if (appMng.AddSheet(appName, companyName, sheetName, aftPath, padPath) == false)
		///         {
		///           appMng.UpdateAFT(appName, companyName, sheetName, aftPath);
		///           appMng.UpdatePAD(appName, companyName, sheetName, padPath);
		///         }
		///       }
		///       catch (Exception ex)
		///       {
		///         Console.WriteLine(ex);
		///       }
		///     }
		///   }
		/// }
		/// </code>
		/// </example>
		public bool AddSheet(string ApplicationName, string CompanyName, string SheetName, string AFTFilePath, string PADFilePath)
		{
			CheckApplicationName(ApplicationName);
			CheckCompanyName(CompanyName);
			CheckSheetName(SheetName);
			if ((AFTFilePath != null) && (0 != AFTFilePath.Length))
			{
				CheckAFTFilePath(AFTFilePath);
			}
			if ((PADFilePath != null) && (0 != PADFilePath.Length))
			{
				CheckPADFilePath(PADFilePath);
			}

			try
			{

				if (false == clsAppInfoManageFile.AddSheet(ApplicationName, CompanyName, SheetName, AFTFilePath, PADFilePath))
				{
					return false;
				}

			}

			catch (SizeLimitSheetException)
			{
				string paramName = m_hepler.GetExceptionText( "ADDINFO_PARAM_APPNAME" );
				string paramCompany = m_hepler.GetExceptionText( "ADDINFO_PARAM_COMPANY" );
				string paramSheet = m_hepler.GetExceptionText( "ADDINFO_PARAM_SHEET" );
				string paramAFT = m_hepler.GetExceptionText( "ADDINFO_PARAM_AFTPATH" );
				string paramPAD = m_hepler.GetExceptionText( "ADDINFO_PARAM_PADPATH" );
				ErrorInfo errInfo = new ErrorInfo(
					m_hepler.GetExceptionText( "ERROR_SHEET_LIMIT" ),
					m_hepler.GetExceptionText( "ERROR_SHEET_LIMIT_INFO" ) );
				errInfo.setErrorInfo(
					paramName + "," + paramCompany + "," + paramSheet + "," + paramAFT + "," + paramPAD,
					ApplicationName + "," + CompanyName + "," + SheetName + "," + AFTFilePath + "," + PADFilePath
				);
				throw new SizeLimitSheetException(errInfo);
			}
			catch (Exception e)
			{
				ErrorInfo errInfo = new ErrorInfo(
					m_hepler.GetExceptionText( "ERROR_UNKNOWN" ),
					m_hepler.GetExceptionText( "ERROR_UNKNOWN_INFO" ) );
                errInfo.setErrorInfo( 
                    m_hepler.GetExceptionText( "ERROR_SYSTEM_ERROR" ), 
                    e.Message );
                throw new AppInstUtilException( errInfo );
			}

			Commit( false );
			return true;
		}

		/// <summary>
		/// Update AFT file path.
		/// </summary>
		/// <param name="ApplicationName">Application name</param>
		/// <param name="CompanyName">Company name</param>
		/// <param name="SheetName">Sheet name</param>
		/// <param name="AFTFilePath">Path to AFT file</param>
		/// <returns>Same as Add</returns>
		/// <exception cref="AppInstUtilException">
		/// AppInstUtilException is thrown when an error occurs while processing
		/// The following conditions are supposed.<br/>
		/// 1: ApplicationInfo.xml file has not been created<br/>
		/// 2: There is no specified application name or company name<br/>
		/// 3: The file cannot be written<br/>
		/// </exception>
		/// <exception cref="FileNotFoundException">
		/// FileNotFoundException is thrown when an error occurs while processing
		/// The following conditions are supposed.<br/>
		/// 1: The AFT file specified in parameters does not exist<br/>
		/// </exception>
		/// <example>
		/// This code example creates and displays a new application instance of the ApplicationManager class.
		/// <code>
		/// using System;
		/// using GALBETEC.StreamingManager;
		/// namespace SampleNameSpace
		/// {
		///   class Smaple
		///   {
		///     static void Main(string[] args)
		///     {
		///       string appName = "TestApp";
		///       string companyName = "TestCompany";
		///       string sheetName = "TestSheet";
		///       string aftPath = @"..\testaft.aft";
		///
		///       try
		///       {
		///         ApplicationManager appMng = new ApplicationManager();
		///
		///         appMng.UpdateAFT(appName, companyName, sheetName, aftPath);
		///       }
		///       catch (Exception ex)
		///       {
		///         Console.WriteLine(ex);
		///       }
		///     }
		///   }
		/// }
		/// </code>
		/// </example>
		public bool UpdateAFT(string ApplicationName, string CompanyName, string SheetName, string AFTFilePath)
		{
			CheckApplicationName(ApplicationName);
			CheckCompanyName(CompanyName);
			CheckSheetName(SheetName);
			if ((AFTFilePath != null) && (0 != AFTFilePath.Length))
			{
				CheckAFTFilePath(AFTFilePath);
			}

			try
			{

				if (false == clsAppInfoManageFile.UpdateAFTFilePath(ApplicationName, CompanyName, SheetName, AFTFilePath))
				{
					return false;
				}

			}

			catch (Exception e)
			{
				ErrorInfo errInfo = new ErrorInfo(
					m_hepler.GetExceptionText( "ERROR_UNKNOWN" ),
					m_hepler.GetExceptionText( "ERROR_UNKNOWN_INFO" ) );
                errInfo.setErrorInfo( 
                    m_hepler.GetExceptionText( "ERROR_SYSTEM_ERROR" ), 
                    e.Message );
                throw new AppInstUtilException( errInfo );
			}

			Commit( false );
			return true;
		}

		/// <summary>
		/// Update PAD file path.
		/// </summary>
		/// <param name="ApplicationName">Application name</param>
		/// <param name="CompanyName">Company name</param>
		/// <param name="SheetName">Sheet name</param>
		/// <param name="PADFilePath">Path to PAD file</param>
		/// <returns>Same as Add</returns>
		/// <exception cref="AppInstUtilException">
		/// AppInstUtilException is thrown when an error occurs while processing
		/// The following conditions are supposed.<br/>
		/// 1: ApplicationInfo.xml file has not been created<br/>
		/// 2: There is no specified application name or company name<br/>
		/// 3: The file cannot be written<br/>
		/// </exception>
		/// <exception cref="FileNotFoundException">
		/// FileNotFoundException is thrown when an error occurs while processing
		/// The following conditions are supposed.<br/>
		/// 1: The PAD file specified in parameters does not exist<br/>
		/// </exception>
		/// <example>
		/// This code example creates and displays a new application instance of the ApplicationManager class.
		/// <code>
		/// using System;
		/// using GALBETEC.StreamingManager;
		/// namespace SampleNameSpace
		/// {
		///   class Smaple
		///   {
		///     static void Main(string[] args)
		///     {
		///       string appName = "TestApp";
		///       string companyName = "TestCompany";
		///       string sheetName = "TestSheet";
		///       string padPath = @"..\testpad.pad";
		///
		///       try
		///       {
		///         ApplicationManager appMng = new ApplicationManager();
		///
		///         appMng.UpdatePAD(appName, companyName, sheetName, padPath);
		///       }
		///       catch (Exception ex)
		///       {
		///         Console.WriteLine(ex);
		///       }
		///     }
		///  }
		/// }
		/// </code>
		/// </example>
		public bool UpdatePAD(string ApplicationName, string CompanyName, string SheetName, string PADFilePath)
		{
			CheckApplicationName(ApplicationName);
			CheckCompanyName(CompanyName);
			CheckSheetName(SheetName);
			if ((PADFilePath != null) && (0 != PADFilePath.Length))
			{
				CheckPADFilePath(PADFilePath);
			}

			try
			{

				if (false == clsAppInfoManageFile.UpdatePADFilePath(ApplicationName, CompanyName, SheetName, PADFilePath))
				{
					return false;
				}

			}

			catch (Exception e)
			{
				ErrorInfo errInfo = new ErrorInfo(
					m_hepler.GetExceptionText( "ERROR_UNKNOWN" ),
					m_hepler.GetExceptionText( "ERROR_UNKNOWN_INFO" ) );
                errInfo.setErrorInfo( 
                    m_hepler.GetExceptionText( "ERROR_SYSTEM_ERROR" ), 
                    e.Message );
                throw new AppInstUtilException( errInfo );
			}

			Commit( false );
			return true;
		}



		/// <summary>
		/// Remove sheet name.
		/// </summary>
		/// <param name="ApplicationName">Application name</param>
		/// <param name="CompanyName">Company name</param>
		/// <param name="SheetName">Sheet name</param>
		/// <returns>
		/// True :Sheet name has been removed.<br/>
		/// False :There is no specified sheet name.
		/// </returns>
		/// <exception cref="AppInstUtilException">
		/// AppInstUtilException is thrown when an error occurs while processing
		/// The following conditions are supposed.<br/>
		/// 1: ApplicationInfo.xml file has not been created<br/>
		/// 2: There is no specified application name or company name<br/>
		/// 3: The file cannot be written<br/>
		/// </exception>
		/// <example>
		/// This code example creates and displays a new application instance of the ApplicationManager class.
		/// <code>
		/// using System;
		/// using GALBETEC.StreamingManager;
		/// namespace SampleNameSpace
		/// {
		///   class Smaple
		///   {
		///     static void Main(string[] args)
		///     {
		///       string appName = "TestApp";
		///       string companyName = "TestCompany";
		///       string sheetName = "TestSheet";
		///
		///       try
		///       {
		///         ApplicationManager appMng = new ApplicationManager();
		///         appMng.DeleteSheet( appName, companyName, sheetName );
		///       }
		///       catch (Exception ex)
		///       {
		///         Console.WriteLine(ex);
		///       }
		///     }
		///   }
		/// }
		/// </code>
		/// </example>

		public bool DeleteSheet(string ApplicationName, string CompanyName, string SheetName)
		{
			CheckApplicationName(ApplicationName);
			CheckCompanyName(CompanyName);
			CheckSheetName(SheetName);

			try
			{
				if (false == clsAppInfoManageFile.DeleteSheet(ApplicationName, CompanyName, SheetName))
				{
					return false;
				}

			}

			catch (Exception e)
			{
				ErrorInfo errInfo = new ErrorInfo(
					m_hepler.GetExceptionText( "ERROR_UNKNOWN" ),
					m_hepler.GetExceptionText( "ERROR_UNKNOWN_INFO" ) );
                errInfo.setErrorInfo( 
                    m_hepler.GetExceptionText( "ERROR_SYSTEM_ERROR" ), 
                    e.Message );
                throw new AppInstUtilException( errInfo );
			}

			Commit( false );
			return true;
		}

		/// <summary>
		/// Add page address.
		/// </summary>
		/// <param name="ApplicationName">Application name</param>
		/// <param name="CompanyName">Company name</param>
		/// <param name="SheetName">Sheet name</param>
		/// <param name="PageAddress">Page Address</param>
		/// <param name="AddOption">Add option</param>
		/// <returns>
		/// True :Page address is added.<br/>
		/// False :The page address has already been registered.
		/// </returns>
		/// <exception cref="AppInstUtilException">
		/// AppInstUtilException is thrown when an error occurs while processing
		/// The following conditions are supposed.<br/>
		/// 1: ApplicationInfo.xml file has not been created<br/>
		/// 2: There is no specified application name or company name<br/>
		/// 3: There is no specified sheet name<br/>
		/// 4: The file cannot be written<br/>
		/// </exception>
		/// <exception cref="DataFormatException">
		/// DataFormatException is thrown when an error occurs while processing
		/// The following conditions are supposed.<br/>
		/// 1: The page address specified in the parameter exceeds 256<br/>
		/// </exception>
		/// <example>
		/// This code example creates and displays a new application instance of the ApplicationManager class.
		/// <code>
		/// using System;
		/// using GALBETEC.StreamingManager;
		/// namespace SampleNameSpace
		/// {
		///   class Smaple
		///   {
		///     static void Main(string[] args)
		///     {
		///       string appName = "TestApp";
		///       string companyName = "TestCompany";
		///       string sheetName = "TestSheet";
		///       string pageAddress = "1.2.*.*,3.4.*.*";
		///
		///       try
		///       {
		///         ApplicationManager appMng = new ApplicationManager();
		///
		///         appMng.AddPageAddress(appName, companyName, sheetName, pageAddress, false);
		///       }
		///       catch (Exception ex)
		///       {
		///         Console.WriteLine(ex);
		///       }
		///     }
		///   }
		/// }
		/// </code>
		/// </example>
		public bool AddPageAddress(string ApplicationName, string CompanyName, string SheetName, string PageAddress, bool AddOption)
		{
			CheckApplicationName(ApplicationName);
			CheckCompanyName(CompanyName);
			CheckSheetName(SheetName);
			CheckPageAddress(PageAddress);

			try
			{

				if (false == clsAppInfoManageFile.AddPageAddress(ApplicationName, CompanyName, SheetName, PageAddress, AddOption))
				{
					return false;
				}

			}

			catch (SizeLimitPageAddressException)
			{
				string paramName = m_hepler.GetExceptionText( "ADDINFO_PARAM_APPNAME" );
				string paramCompany = m_hepler.GetExceptionText( "ADDINFO_PARAM_COMPANY" );
				string paramSheet = m_hepler.GetExceptionText( "ADDINFO_PARAM_SHEET" );
				string paramAddr = m_hepler.GetExceptionText( "ADDINFO_PARAM_PAGEADDRESS" );
				string paramOption = m_hepler.GetExceptionText( "ADDINFO_PARAM_ERRORHANDLE_OPTION" );
				ErrorInfo errInfo = new ErrorInfo(
					m_hepler.GetExceptionText( "ERROR_PAGE_LIMIT" ),
					m_hepler.GetExceptionText( "ERROR_PAGE_LIMIT_INFO" ) );
				errInfo.setErrorInfo(
					paramName + "," + paramCompany + "," + paramSheet + "," + paramAddr + "," + paramOption,
					ApplicationName + "," + CompanyName + "," + SheetName + "," + PageAddress + "," + AddOption
				);
				throw new SizeLimitPageAddressException(errInfo);
			}
			catch (Exception e)
			{
				ErrorInfo errInfo = new ErrorInfo(
					m_hepler.GetExceptionText( "ERROR_UNKNOWN" ),
					m_hepler.GetExceptionText( "ERROR_UNKNOWN_INFO" ) );
                errInfo.setErrorInfo( 
                    m_hepler.GetExceptionText( "ERROR_SYSTEM_ERROR" ), 
                    e.Message );
                throw new AppInstUtilException( errInfo );
			}

			Commit( false );
			return true;
		}

		/// <summary>
		/// Delete page address.
		/// </summary>
		/// <param name="ApplicationName">Application name</param>
		/// <param name="CompanyName">Company name</param>
		/// <param name="SheetName">Sheet name</param>
		/// <param name="PageAddress">Page Address</param>
		/// <param name="DelOption">Delete option</param>
		/// <returns>
		/// True :Page address has been removed.<br/>
		/// False :There is no specified page address.
		/// </returns>
		/// <exception cref="AppInstUtilException">
		/// AppInstUtilException is thrown when an error occurs while processing
		/// The following conditions are supposed.<br/>
		/// 1: ApplicationInfo.xml file has not been created<br/>
		/// 2: There is no specified application name or company name<br/>
		/// 3: There is no specified sheet name<br/>
		/// 4: The file cannot be written<br/>
		/// </exception>
		/// <example>
		/// This code example creates and displays a new application instance of the ApplicationManager class.
		/// <code>
		/// using System;
		/// using GALBETEC.StreamingManager;
		/// namespace SampleNameSpace
		/// {
		///   class Smaple
		///   {
		///     static void Main(string[] args)
		///     {
		///       string appName = "TestApp";
		///       string companyName = "TestCompany";
		///       string sheetName = "TestSheet";
		///       string pageAddress = "1.2.*.*,3.4.*.*";
		///
		///       try
		///       {
		///         ApplicationManager appMng = new ApplicationManager();
		///         appMng.DeletePageAddress(appName, companyName, sheetName, pageAddress, false );
		///       }
		///       catch (Exception ex)
		///       {
		///         Console.WriteLine(ex);
		///       }
		///     }
		///   }
		/// }
		/// </code>
		/// </example>
		public bool DeletePageAddress(string ApplicationName, string CompanyName, string SheetName, string PageAddress, bool DelOption)
		{
			CheckApplicationName(ApplicationName);
			CheckCompanyName(CompanyName);
			CheckSheetName(SheetName);
			CheckPageAddress(PageAddress);

			try
			{
				if (false == clsAppInfoManageFile.DeletePageAddress(ApplicationName, CompanyName, SheetName, PageAddress, DelOption))
				{
					return false;
				}

			}
			catch (Exception e)
			{
				ErrorInfo errInfo = new ErrorInfo(
					m_hepler.GetExceptionText( "ERROR_UNKNOWN" ),
					m_hepler.GetExceptionText( "ERROR_UNKNOWN_INFO" ) );
                errInfo.setErrorInfo( 
                    m_hepler.GetExceptionText( "ERROR_SYSTEM_ERROR" ), 
                    e.Message );
                throw new AppInstUtilException( errInfo );
			}

			Commit( false );
			return true;
		}


		/// <summary>
		/// Restart the pen driver.
		/// </summary>
		public void RestartPenDriver()
		{
			string driverPath = "";
			using (RegistryKey key = Registry.LocalMachine)
			{
				driverPath = Util.loadRegistryString(key, @"InstallDir");
			}

			if (0 == driverPath.Length)
			{
				ErrorInfo errInfo = new ErrorInfo(
					m_hepler.GetExceptionText( "ERROR_NOT_INSTALLED" ),
					m_hepler.GetExceptionText( "ERROR_NOT_INSTALLED_INFO" ) );
				throw new RegistryNotFoundException( errInfo );
			}

			driverPath = Path.Combine(driverPath, "GALBETEC.exe");

			if (false == File.Exists(driverPath))
			{
				ErrorInfo errInfo = new ErrorInfo(
					m_hepler.GetExceptionText( "ERROR_NOT_INSTALLED" ),
					m_hepler.GetExceptionText( "ERROR_NOT_INSTALLED_INFO" ) );
				errInfo.setErrorInfo(
					m_hepler.GetExceptionText( "ADDINFO_INSTALL_PATH" ), 
					driverPath 
				);
				throw new FileNotFoundException( errInfo );
			}

			try
			{
				string exitFile = Path.Combine(Path.GetTempPath(), "GALBETEC.exit");

				if (File.Exists(exitFile))
				{
					File.Delete(exitFile);
				}

				using (StreamWriter writer = new StreamWriter(exitFile)) { }
			}
			catch
			{
			}

			try
			{
				Thread.Sleep(100);
				Process[] procX = Process.GetProcessesByName("GALBETEC");
				foreach (Process proceX in procX)
				{
					proceX.Kill();
				}
			}
			catch
			{
			}

			try
			{
				Process.Start(driverPath);
			}
			catch 
			{ 
			}

			return;
		}
	}
}
