/*
 * Holds one stock-change record (3502) in public object fields, so callers can pass DataRow cells,
 * DBNull or strings unchanged. The constructor copies its twelve arguments to the fields of the
 * same names.
 */
namespace ZnybInhChongQing.Model
{
    /// <summary>
    /// 3502 商品库存变更
    /// </summary>
    public class InputMedicineInventoryModel
    {
        public object med_list_codg;
        public object inv_chg_type;
        public object fixmedins_hilist_id;
        public object fixmedins_hilist_name;
        public object fixmedins_bchno;
        public object pric;
        public object cnt;
        public object rx_flag;
        public object inv_chg_time;
        public object inv_chg_opter_name;
        public object memo;
        public object trdn_flag;

        /// <summary>
        /// All arguments are positional and of type object, so two swapped values still compile and
        /// land in the wrong fields. The order matches the field order above, with trdn_flag last,
        /// after memo.
        /// </summary>
        public InputMedicineInventoryModel(object med_list_codg, object inv_chg_type, object fixmedins_hilist_id, object fixmedins_hilist_name, object fixmedins_bchno, object pric, object cnt, object rx_flag, object inv_chg_time, object inv_chg_opter_name, object memo, object trdn_flag)
        {
            this.med_list_codg = med_list_codg;
            this.inv_chg_type = inv_chg_type;
            this.fixmedins_hilist_id = fixmedins_hilist_id;
            this.fixmedins_hilist_name = fixmedins_hilist_name;
            this.fixmedins_bchno = fixmedins_bchno;
            this.pric = pric;
            this.cnt = cnt;
            this.rx_flag = rx_flag;
            this.inv_chg_time = inv_chg_time;
            this.inv_chg_opter_name = inv_chg_opter_name;
            this.memo = memo;
            this.trdn_flag = trdn_flag;
        }
    }
}
