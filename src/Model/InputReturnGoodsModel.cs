/*
 * Holds one purchase-return record (3504) in seventeen public object fields. The constructor
 * copies each argument as given to the field of the same name.
 */
namespace ZnybInhChongQing.Model
{
    /// <summary>
    /// 3504 商品采购退货
    /// </summary>
    public class InputReturnGoodsModel
    {
        public object med_list_codg;
        public object fixmedins_hilist_id;
        public object fixmedins_hilist_name;
        public object fixmedins_bchno;
        public object spler_name;
        public object spler_pmtno;
        public object manu_date;
        public object expy_end;
        public object finl_trns_pric;
        public object purc_retn_cnt;
        public object purc_invo_codg;
        public object purc_invo_no;
        public object rx_flag;
        public object purc_retn_stoin_time;
        public object purc_retn_opter_name;
        public object memo;
        /// <summary>
        /// medins_prod_purc_no comes after memo, unlike the purchase, stock-count and sales models,
        /// where memo is last. It is the only field here that the 3503 purchase model lacks.
        /// </summary>
        public object medins_prod_purc_no;

        /// <summary>
        /// The parameters are positional objects, so a shifted argument still compiles. Keep memo
        /// as argument 16 and medins_prod_purc_no as 17.
        /// </summary>
        public InputReturnGoodsModel(object med_list_codg, object fixmedins_hilist_id, object fixmedins_hilist_name, object fixmedins_bchno, object spler_name, object spler_pmtno, object manu_date, object expy_end, object finl_trns_pric, object purc_retn_cnt, object purc_invo_codg, object purc_invo_no, object rx_flag, object purc_retn_stoin_time, object purc_retn_opter_name, object memo, object medins_prod_purc_no)
        {
            this.med_list_codg = med_list_codg;
            this.fixmedins_hilist_id = fixmedins_hilist_id;
            this.fixmedins_hilist_name = fixmedins_hilist_name;
            this.fixmedins_bchno = fixmedins_bchno;
            this.spler_name = spler_name;
            this.spler_pmtno = spler_pmtno;
            this.manu_date = manu_date;
            this.expy_end = expy_end;
            this.finl_trns_pric = finl_trns_pric;
            this.purc_retn_cnt = purc_retn_cnt;
            this.purc_invo_codg = purc_invo_codg;
            this.purc_invo_no = purc_invo_no;
            this.rx_flag = rx_flag;
            this.purc_retn_stoin_time = purc_retn_stoin_time;
            this.purc_retn_opter_name = purc_retn_opter_name;
            this.memo = memo;
            this.medins_prod_purc_no = medins_prod_purc_no;
        }
    }
}
