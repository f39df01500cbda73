namespace ZnybInhChongQing.Model
{
    /// <summary>
    /// 交易输出: infcode "0" is success.
    /// </summary>
    public class OutputDataModel
    {
        public string infcode;
        public string err_msg;
        public object output;
    }
}
