namespace RenteRa
{
    /// <summary>
    /// Connection settings for one network printer; the helper only accepts this type as its model.
    /// </summary>
    public class M_NetPrinter
    {
        private string _IP;
        private int _RemotePort;

        /// <summary>
        /// 远程端口
        /// </summary>
        public int RemotePort
        {
            get { return _RemotePort; }
            set { _RemotePort = value; }
        }

        /// <summary>
        /// 远程IP
        /// </summary>
        public string IP
        {
            get { return _IP; }
            set { _IP = value; }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public M_NetPrinter()
        {
            // Defaults are an empty address and port 9000, so the IP must be set before
            // connecting.
            _IP = "";
            _RemotePort = 9000;
        }
    }
}
