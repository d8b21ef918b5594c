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
                // On Mono a finalized transparent proxy forwards Finalize to the remote side and
                // kills the process on the finalizer thread, so a proxy is not re-registered.
                if (!System.Runtime.Remoting.RemotingServices.IsTransparentProxy(this.msg))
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
