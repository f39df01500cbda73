/*
 * Forwards each call to one of two helper objects, an InterfaceMethod or a HisInterface, and
 * supplies InterfacClass.Run bound to a particular model type as the delegate for each step, so
 * callers never build these delegates themselves. Both helpers are created in the constructor with
 * Run<I9001Model>, so each HisClass instance owns its own pair. QueryGrxx runs QueryRyxx first,
 * and Imzjs passes QueryRyxx in as a callback, so the person lookup can be repeated from inside
 * settlement.
 */
using System.Data;
using Iguojia.MyClass;
using Iguojia.Model;
using Iguojia.MyForm;
using ZnHisInterface.SfClass;

namespace ZnybInhChongQing.MyClass
{
    //基础信息类
    public class HisClass
    {
        /// <summary>
        /// Receives the ref-DataTable calls (I1901 and I1301 to I1309) and the I3301 mapping.
        /// </summary>
        private readonly InterfaceMethod _interfaceMethod;
        /// <summary>
        /// Receives the person, account and settlement calls.
        /// </summary>
        private readonly HisInterface _hisInterface;

        public HisClass()
        {
            // Each helper gets its delegate once, here, rather than on every call.
            _interfaceMethod = new InterfaceMethod(InterfacClass.Run<I9001Model>);
            _hisInterface = new HisInterface(InterfacClass.Run<I9001Model>);
        }

        /// <summary>
        /// 人员信息查询
        /// </summary>
        public RyxxModel QueryRyxx()
        {
            // Eight delegates are passed in a fixed order, and the second and third are both
            // Run<I1161Model>, so the helper's parameter order decides which slot each one fills.
            return _hisInterface.QueryRyxx(InterfacClass.Run<I1101Model>, InterfacClass.Run<I1161Model>, InterfacClass.Run<I1161Model>, InterfacClass.Run<I2001Model>, InterfacClass.Run<I5301Model>, InterfacClass.Run<I5302Model>, InterfacClass.Run<I5303Model>, InterfacClass.Run<I5304Model>);
        }

        /// <summary>
        /// 个人账户查询
        /// </summary>
        public GrxxModel QueryGrxx()
        {
            // The full person lookup runs again on every account query, and its result goes
            // straight to the helper.
            var dtRyxx = QueryRyxx();
            return _hisInterface.QueryGrxx(dtRyxx);
        }

        public void I1901(ref DataTable dt, string lb)
        {
            // dt is passed by ref, so the helper may replace the caller's table and not only fill
            // it.
            _interfaceMethod.I1901(ref dt, InterfacClass.Run<I1901Model>);
        }

        /// <summary>
        /// 医师授权
        /// </summary>
        public void I1301(ref DataTable dt, string lb)
        { 
            // Alongside Run<I9102Model>, the untyped InterfacClass.Run overload goes in as a
            // second delegate, and I1302, I1305, I1306, I1307 and I1309 pass the same pair.
            _interfaceMethod.I1301(ref dt, InterfacClass.Run<I9102Model>, InterfacClass.Run);
        }
        /// <summary>
        /// 取消医师授权
        /// </summary>
        public void I1302(ref DataTable dt, string lb)
        { 
            _interfaceMethod.I1302(ref dt, InterfacClass.Run<I9102Model>, InterfacClass.Run);
        }
        /// <summary>
        ///  药品外配处方审核
        /// </summary>
        public void I1305(ref DataTable dt, string lb)
        {
            _interfaceMethod.I1305(ref dt, InterfacClass.Run<I9102Model>, InterfacClass.Run);
        }
        /// <summary>
        ///  门诊重病备案
        /// </summary>
        public void I1306(ref DataTable dt, string lb)
        {
            _interfaceMethod.I1306(ref dt, InterfacClass.Run<I9102Model>, InterfacClass.Run);
        }
        /// <summary>
        ///  门诊慢特病备案
        /// </summary>
        public void I1307(ref DataTable dt, string lb)
        {
            _interfaceMethod.I1307(ref dt, InterfacClass.Run<I9102Model>, InterfacClass.Run);
        }
        /// <summary>
        ///  特种病备案
        /// </summary>
        public void I1309(ref DataTable dt, string lb)
        {
            _interfaceMethod.I1309(ref dt, InterfacClass.Run<I9102Model>, InterfacClass.Run);
        }

        /// <summary>
        /// 项目对照
        /// </summary>
        public bool I3301(DataRow drxm, DataRow dryb)
        {
            return _interfaceMethod.I3301(drxm, dryb, InterfacClass.Run);
        }

        /// <summary>
        /// 门诊结算
        /// </summary>
        public decimal Imzjs(DataRow drCfmxbx, DataTable dtCfq)
        {
            decimal jzqbfy;
            // jzqbfy gets its value only through the out parameter, and QueryRyxx is wrapped in
            // the form's FuncQueryRyxx delegate type so the settlement code can call back into
            // this class.
            _hisInterface.IguojiaMzjs(drCfmxbx, dtCfq, out jzqbfy, new Frm门诊前台结算.FuncQueryRyxx(QueryRyxx), InterfacClass.Run<I2201Model>, InterfacClass.Run, InterfacClass.Run<I2204Model>, InterfacClass.Run<I2304Model>);
            return jzqbfy ;
        }
    }
}
