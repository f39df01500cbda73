-- 医保模块用到的 HIS 表 (MariaDB)
create table if not exists GZ_YBXM (ID int, AAALSH varchar(50), YKD110 varchar(20), YKA001 varchar(20), YKA002 varchar(50), YKA003 varchar(200),
  YKA389 varchar(100), AKA074 varchar(200), AKA101 varchar(20), YKA829 varchar(20), YKA430 varchar(20), AKA070 varchar(50), YKA601 varchar(200),
  AAE030 varchar(30), AAE031 varchar(30), YAE036 varchar(50), YKA007 varchar(100), YKA459 varchar(50), YKA606 varchar(30), YKL824 varchar(500),
  YKA295 varchar(20));
create table if not exists GZ_YBICD10 (ID int, YKE120 varchar(50), AKA123 varchar(50), YKE121 varchar(200), YKA260 varchar(100), AAE030 varchar(30),
  AAE031 varchar(30), AKA122 varchar(50), AAE013 varchar(20));
create table if not exists GZ_YBDMB (AAA100 varchar(50), AAA102 varchar(50), AAA103 varchar(200));
create table if not exists GZ_YBCYBRYLB (AKB020 varchar(20), AKA120 varchar(50), AKA121 varchar(200));
create table if not exists yp_ypxxb (YP_XMBM varchar(50), YP_MC varchar(200), YP_YPBM varchar(50), YP_SY varchar(1), YP_OTC varchar(20),
  YP_TM varchar(50), YP_GHSBM varchar(50), YP_GHSMC varchar(200));
create table if not exists gy_ysb (YS_BM varchar(20), YS_XM varchar(50), YS_KS varchar(50), YS_YBBM varchar(50));
create table if not exists GZ_BMAINL (setl_id varchar(50), mdtrt_id varchar(50), psn_no varchar(50), psn_name varchar(50), certno varchar(50),
  insutype varchar(10), CF_CFH varchar(50), medfee_sumamt decimal(12,2), fund_pay_sumamt decimal(12,2), acct_pay decimal(12,2),
  psn_cash_pay decimal(12,2), setl_time datetime);
create table if not exists yk_pdzb (PD_DH varchar(50), PD_RQ datetime);
create table if not exists yk_pdmx (PD_DH varchar(50), YP_XMBM varchar(50), YP_MC varchar(200), YP_PDS decimal(12,2), YP_PH varchar(50), YP_YXQ datetime);
create table if not exists yk_kcmx (YP_XMBM varchar(50), YP_MC varchar(200), YP_JJ decimal(12,4), YP_KC decimal(12,2), RKRQ datetime);
create table if not exists yk_rkzb (RZ_DJH varchar(50), RZ_RKDH varchar(50), RZ_GHS varchar(200), RZ_RKRQ datetime, RZ_ZDR varchar(50));
create table if not exists yk_rkmx (RZ_DJH varchar(50), YP_XMBM varchar(50), YP_MC varchar(200), YP_PH varchar(50), yp_scdw varchar(200),
  YP_PZWH varchar(100), YP_SCQ datetime, YP_YXQ datetime, YP_RKJJ decimal(12,4), YP_RKSL decimal(12,2));
create table if not exists yk_ckzb (CZ_DJH varchar(50), CZ_RKDH varchar(50), CZ_CKRQ datetime, CZ_JSR varchar(50));
create table if not exists yk_ckmx (CZ_DJH varchar(50), YP_XMBM varchar(50), cp_mc varchar(200), CP_SCQ datetime, CP_YXQ datetime,
  CP_JJ decimal(12,4), CP_XDWSL decimal(12,2));
create table if not exists mz_cf (id int, CF_CFH varchar(50), CF_KS varchar(50), CF_YS varchar(50), CF_XM varchar(50), CF_SFZ varchar(50),
  CF_CFRQ datetime, BZ varchar(200));
create table if not exists mz_cfmx (CF_CFH varchar(50), XMBM varchar(50), yp_xmbm varchar(50), xy_ym varchar(200), XY_PH varchar(50),
  XY_SCQ datetime, XY_YXQ datetime, XY_SJ decimal(12,4), XY_ZJL decimal(12,2));
