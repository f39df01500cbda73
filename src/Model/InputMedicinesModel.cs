/*
 * Holds one stock-count record (3501) in public object fields. The constructor copies its eleven
 * arguments to the fields of the same names without checking or converting them.
 */
namespace ZnybInhChongQing.Model
{
    /// <summary>
    /// 3501 商品盘存上传
    /// </summary>
    public class InputMedicinesModel
    {
        public object med_list_codg;
        public object fixmedins_hilist_id;
        public object fixmedins_hilist_name;
        public object rx_flag;
        public object invdate;
        public object inv_cnt;
        public object manu_lotnum;
        public object fixmedins_bchno;
        public object manu_date;
        public object expy_end;
        public object memo;

        /// <summary>
        /// Every parameter is object, so a value passed in the wrong position compiles and lands in
        /// the wrong field. The order matches the field order above, with memo last.
        /// </summary>
        public InputMedicinesModel(object med_list_codg, object fixmedins_hilist_id, object fixmedins_hilist_name, object rx_flag, object invdate, object inv_cnt, object manu_lotnum, object fixmedins_bchno, object manu_date, object expy_end, object memo)
        {
            this.med_list_codg = med_list_codg;
            this.fixmedins_hilist_id = fixmedins_hilist_id;
            this.fixmedins_hilist_name = fixmedins_hilist_name;
            this.rx_flag = rx_flag;
            this.invdate = invdate;
            this.inv_cnt = inv_cnt;
            this.manu_lotnum = manu_lotnum;
            this.fixmedins_bchno = fixmedins_bchno;
            this.manu_date = manu_date;
            this.expy_end = expy_end;
            this.memo = memo;
        }
    }
}
