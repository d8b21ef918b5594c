using System;
using calrivex.PenDataSDK;

namespace calrivex.OpenSTAGE.Core
{
    /// <summary>
    /// 受信の適用名を保持するクラス
    /// </summary>
    class ApplicationChannel
    {
        /// <summary>
        /// Activator.GetObject only creates the proxy; no connection is made until its first method
        /// call.
        /// </summary>
        private PenDataMessage msg;
        public PenDataMessage message
        {
            get
            {
                return this.msg;
            }
        }

        ~ApplicationChannel()
        {
            try
            {
                System.GC.ReRegisterForFinalize(this.msg);
            }
            catch (System.Exception)
            {

            }
        }

        /// <summary>
        /// 受信クラスの初期化
        /// </summary>
        public void init(string AppName)
        {
            //指定のオブジェクトのプロキシを生成
            this.msg = (PenDataMessage)Activator.GetObject(typeof(PenDataMessage), "ipc://" + AppName + "/message");
        }
    }
}
