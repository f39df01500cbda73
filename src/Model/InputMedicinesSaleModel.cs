/*
 * Holds one sales record (3505) in thirty-six public object fields. They cover the item and batch,
 * the prescribing doctor and pharmacist, the settlement, the person and the sale itself. The
 * constructor copies each argument unchecked to the field of the same name.
 */
namespace ZnybInhChongQing.Model
{
    /// <summary>
    /// 3505 商品销售
    /// </summary>
    public class InputMedicinesSaleModel
    {
        public object med_list_codg;
        public object fixmedins_hilist_id;
        public object fixmedins_hilist_name;
        public object fixmedins_bchno;
        /// <summary>
        /// Arguments 5 to 11 are the doctor and pharmacist details, 12 to 14 the settlement, 15 to
        /// 18 the person and 19 to 21 the batch dates. Counting positions this way helps when
        /// editing a call.
        /// </summary>
        public object prsc_dr_cert_type;
        public object prsc_dr_certno;
        public object prsc_dr_name;
        public object phar_cert_type;
        public object phar_certno;
        public object phar_name;
        public object phar_prac_cert_no;
        public object hi_feesetl_type;
        public object setl_id;
        public object mdtrt_sn;
        public object psn_no;
        public object psn_cert_type;
        public object certno;
        public object psn_name;
        public object manu_lotnum;
        public object manu_date;
        public object expy_end;
        public object rx_flag;
        public object trdn_flag;
        public object finl_trns_pric;
        public object rxno;
        public object rx_circ_flag;
        public object rtal_docno;
        public object stoout_no;
        public object bchno;
        public object drug_trac_codg;
        public object drug_prod_barc;
        public object shelf_posi;
        /// <summary>
        /// sel_retn_cnt, sel_retn_time and sel_retn_opter_name are arguments 33 to 35, just before
        /// memo.
        /// </summary>
        public object sel_retn_cnt;
        public object sel_retn_time;
        public object sel_retn_opter_name;
        public object memo;

        /// <summary>
        /// With thirty-six positional object parameters, the compiler catches only a wrong count. A
        /// swap or shift that keeps the count still compiles and misplaces every later value.
        /// </summary>
        public InputMedicinesSaleModel(object med_list_codg, object fixmedins_hilist_id, object fixmedins_hilist_name, object fixmedins_bchno, object prsc_dr_cert_type, object prsc_dr_certno, object prsc_dr_name, object phar_cert_type, object phar_certno, object phar_name, object phar_prac_cert_no, object hi_feesetl_type, object setl_id, object mdtrt_sn, object psn_no, object psn_cert_type, object certno, object psn_name, object manu_lotnum, object manu_date, object expy_end, object rx_flag, object trdn_flag, object finl_trns_pric, object rxno, object rx_circ_flag, object rtal_docno, object stoout_no, object bchno, object drug_trac_codg, object drug_prod_barc, object shelf_posi, object sel_retn_cnt, object sel_retn_time, object sel_retn_opter_name, object memo)
        {
            this.med_list_codg = med_list_codg;
            this.fixmedins_hilist_id = fixmedins_hilist_id;
            this.fixmedins_hilist_name = fixmedins_hilist_name;
            this.fixmedins_bchno = fixmedins_bchno;
            this.prsc_dr_cert_type = prsc_dr_cert_type;
            this.prsc_dr_certno = prsc_dr_certno;
            this.prsc_dr_name = prsc_dr_name;
            this.phar_cert_type = phar_cert_type;
            this.phar_certno = phar_certno;
            this.phar_name = phar_name;
            this.phar_prac_cert_no = phar_prac_cert_no;
            this.hi_feesetl_type = hi_feesetl_type;
            this.setl_id = setl_id;
            this.mdtrt_sn = mdtrt_sn;
            this.psn_no = psn_no;
            this.psn_cert_type = psn_cert_type;
            this.certno = certno;
            this.psn_name = psn_name;
            this.manu_lotnum = manu_lotnum;
            this.manu_date = manu_date;
            this.expy_end = expy_end;
            this.rx_flag = rx_flag;
            this.trdn_flag = trdn_flag;
            this.finl_trns_pric = finl_trns_pric;
            this.rxno = rxno;
            this.rx_circ_flag = rx_circ_flag;
            this.rtal_docno = rtal_docno;
            this.stoout_no = stoout_no;
            this.bchno = bchno;
            this.drug_trac_codg = drug_trac_codg;
            this.drug_prod_barc = drug_prod_barc;
            this.shelf_posi = shelf_posi;
            this.sel_retn_cnt = sel_retn_cnt;
            this.sel_retn_time = sel_retn_time;
            this.sel_retn_opter_name = sel_retn_opter_name;
            this.memo = memo;
        }
    }
}
