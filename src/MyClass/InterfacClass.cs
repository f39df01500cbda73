/*
 * Wraps the native SiInterface_hsf.dll entry points so a caller can send one request and get back
 * a parsed result. The public Run overloads build an InputDataModel from the transaction code,
 * region, sign number and input, then hand its JSON to the private Run. The private Run
 * initializes the library, calls BUSINESS_HANDLE, logs the exchange and parses the reply into
 * OutputDataModel. Success means infcode equals "0"; any other code shows the backend message and
 * returns false. The generic overload also converts the output object into a type the caller
 * chooses.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using Ipublic.Iclass;
using ZnCommon.ZnClass;
using ZnDatabaseConnection.ZnLoading;
using ZnybInhChongQing.Model;


namespace ZnybInhChongQing.MyClass
{
    public class InterfacClass
    {
        [DllImport("SiInterface_hsf.dll", EntryPoint = "INIT")]//初始化
        private static extern int INIT(StringBuilder pErrMsg);
        [DllImport("SiInterface_hsf.dll", EntryPoint = "BUSINESS_HANDLE")]//交易
        private static extern int BUSINESS_HANDLE(StringBuilder inputData, StringBuilder outputData);

        /// <summary>
        /// 医保中心初始化
        /// </summary>
        /// <returns></returns>
        private static bool Init()
        {
            // Buffer with a 2048-char capacity that receives the library's error text; the finally
            // block logs it whether initialization succeeded or not.
            var info = new StringBuilder(2048);
            try
            {
                var result = INIT(info);
                // A zero return means success. Any other code shows the trimmed message, but only
                // when it is not empty, and then returns false.
                if (result == 0)
                {
                    return true;
                }
                string mess = info.ToString().Trim();
                if (!string.IsNullOrEmpty(mess))
                {
                    ZnGeneral.JbMess("医保初始化：" + mess);
                }
                return false;
            }
            catch (Exception ex)
            {
                ZnGeneral.JbMess("系统初始化：" + ex.Message);
                return false;
            }
            finally
            {
                MyPublic.LogWrite(info.ToString());
            }
        }

        #region 运行接口
        /// <summary>
        /// 运行接口
        /// </summary>
        /// <param name="inData"></param>
        /// <param name="output"></param>
        /// <returns></returns>
        private static bool Run(string inData, out object output)
        {
            output = null;
            // Collects the request and reply text so the finally block can log both, even when an
            // exception is thrown partway through.
            var info = new StringBuilder();

            try
            {
                // Initialization runs before every transaction; if it fails, nothing is sent and
                // output stays null.
                if (!Init())
                {
                    return false;
                }
                ZnLoadingClass.Start(null, "与医保通信中，请稍候...");
                info.AppendLine("【输入】：" + inData);

                // Both buffers get a 10240-char capacity; the reply is read back from co after the
                // native call.
                var ci = new StringBuilder(10240);
                var co = new StringBuilder(10240);
                ci.Append(inData);

                int r = BUSINESS_HANDLE(ci, co);
                info.AppendLine(string.Format("【输出 ({0})】：{1}", r, co));

                // The indicator is stopped here, before any message box below is shown; finally
                // stops it again for the exception path.
                ZnLoadingClass.Stop();

                var outputModel = Json.ToModel<OutputDataModel>(co.ToString());

                if (outputModel.infcode == "0")
                {
                    output = outputModel.output;
                    // The backend may still send a message on success. It is shown unless it is
                    // empty or reads "null" in any letter case, so " NULL " is suppressed.
                    if (!string.IsNullOrEmpty(outputModel.err_msg) && outputModel.err_msg.Trim().ToLower() != "null")
                    {
                        ZnGeneral.JbMess(string.Format("【医保后台（{0}）】：{1}", outputModel.infcode, outputModel.err_msg));
                    }
                    
                    return true;
                }
                else
                {
                    output = null;
                    ZnGeneral.JbMess(string.Format("【医保后台（{0}）】：{1}", outputModel.infcode, outputModel.err_msg));
                    return false;
                }
            }
            catch (Exception ex)
            {
                ZnGeneral.JbMess(ex.ToString());
                return false;
            }
            finally
            {
                MyPublic.LogWrite(info.ToString());
                ZnLoadingClass.Stop();
            }
        }
        #endregion

        #region 运行接口
        /// <summary>
        /// 运行接口
        /// </summary>
        /// <param name="infno"></param>
        /// <param name="insuplc_admdvs"></param>
        /// <param name="sign_no"></param>
        /// <param name="input"></param>
        /// <param name="msgid"></param>
        /// <returns></returns>
        public static bool Run(string infno, string insuplc_admdvs, string sign_no, object input, out string msgid)
        {
            object d;
            return Run(infno, insuplc_admdvs, sign_no, input, out d, out msgid);
        }
        #endregion

        #region 运行接口
        /// <summary>
        /// 运行接口
        /// </summary>
        /// <param name="infno"></param>
        /// <param name="insuplc_admdvs"></param>
        /// <param name="sign_no"></param>
        /// <param name="input"></param>
        /// <param name="outData"></param>
        /// <param name="msgid"></param>
        /// <returns></returns>
        public static bool Run(string infno, string insuplc_admdvs, string sign_no, object input, out object outData, out string msgid)
        {
            // A null input is replaced by an empty anonymous object, so the request always carries
            // an input value.
            var pram = new InputDataModel(infno, insuplc_admdvs, sign_no, input ?? (new { }));

            // msgid is copied from the built model before the call, so the caller gets it even
            // when the call fails.
            msgid = pram.msgid;

            return Run(Json.ToJson(pram), out outData);
        }
        #endregion

        #region 运行接口
        /// <summary>
        /// 运行接口
        /// </summary>
        /// <param name="infno"></param>
        /// <param name="insuplc_admdvs"></param>
        /// <param name="sign_no"></param>
        /// <param name="input"></param>
        /// <param name="msgid"></param>
        /// <param name="t"></param>
        /// <returns></returns>
        public static bool Run<T>(string infno, string insuplc_admdvs, string sign_no, object input, out string msgid, out T t)
        {
            t = default(T);
            object d;
            var ss = Run(infno, insuplc_admdvs, sign_no, input, out d, out msgid);
            // The output object is serialized back to JSON and parsed as T. When there is no
            // output, t stays default(T); the returned boolean still reports the call result on
            // its own.
            if (d != null)
            {
                t = Json.ToModel<T>(Json.ToJson(d));
            }
            return ss;
        }
        #endregion
    }
}
