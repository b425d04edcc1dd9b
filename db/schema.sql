-- The database objects the DAL reads, in their plainest working form. SQL Server's stored
-- procedures are PostgreSQL functions in schema dbo. Loaded afresh by setup.sh.
SET client_min_messages = warning;
DROP SCHEMA IF EXISTS dbo CASCADE;
CREATE SCHEMA dbo;
SET search_path = dbo;

-- Add-on scheme details, one row a scheme type.
CREATE TABLE UXAddOnSchemeDetail (
    SchemeType varchar(50) PRIMARY KEY,
    ExtraInfo  varchar,
    NAVUpto    varchar(20)
);

CREATE FUNCTION spAddOnSchemeDetailSave(varchar, varchar, varchar) RETURNS void LANGUAGE sql AS $$
    INSERT INTO UXAddOnSchemeDetail VALUES ($1, $2, $3)
    ON CONFLICT (SchemeType) DO UPDATE SET ExtraInfo = EXCLUDED.ExtraInfo, NAVUpto = EXCLUDED.NAVUpto
$$;

CREATE FUNCTION spSchemeDetailsGet(varchar) RETURNS SETOF UXAddOnSchemeDetail LANGUAGE sql AS $$
    SELECT * FROM UXAddOnSchemeDetail WHERE SchemeType = $1
$$;

-- Cash-flow rules of a product.
CREATE TABLE SXProdCashFlowMast (ProdID int, CashFlowRuleId int);
CREATE TABLE UXCashFlowRules (CashFlowRuleId int, Term int, PoliYear int, Percentage numeric);

-- The rule's rows for the term, then its rows that hold for any term (Term 0).
CREATE FUNCTION spProductCashFlowRulesGet(int, int) RETURNS SETOF refcursor LANGUAGE plpgsql AS $$
DECLARE
    termRules refcursor;
    anyTermRules refcursor;
BEGIN
    OPEN termRules FOR SELECT * FROM UXCashFlowRules WHERE CashFlowRuleId = $1 AND Term = $2 ORDER BY PoliYear;
    RETURN NEXT termRules;
    OPEN anyTermRules FOR SELECT * FROM UXCashFlowRules WHERE CashFlowRuleId = $1 AND Term = 0 ORDER BY PoliYear;
    RETURN NEXT anyTermRules;
END
$$;

-- Products.
CREATE TABLE UXProdMast (ProdID int PRIMARY KEY, InsuID int, ALB boolean, JoinLifeAvai boolean);

-- Commission rates; a zero or null bound is open.
CREATE TABLE UXCommMast (
    CommID int PRIMARY KEY, ProdID int, InsuID int, WEFDate date,
    PoliYearFrom int, PoliYearTo int, TermFrom int, TermTo int, PPTFrom int, PPTTo int,
    SumFrom numeric, SumTo numeric, AnnuPremFrom numeric, AnnuPremTo numeric, AgeFrom int, AgeTo int,
    PaymMode varchar(20), CommRate numeric, TopUpRate numeric
);

CREATE FUNCTION spCommissionRateDataGet(int, int, date) RETURNS SETOF UXCommMast LANGUAGE sql AS $$
    SELECT * FROM UXCommMast WHERE ProdID = $1 AND InsuID = $2 AND WEFDate <= $3
$$;

-- Tax rates; TaxID 2 is service tax.
CREATE TABLE UCTaxRateMast (TaxID int, TaxRate numeric, WithEffeFrom date);

CREATE FUNCTION spServiceTaxGet(int, int, date) RETURNS SETOF numeric LANGUAGE sql AS $$
    SELECT TaxRate FROM UCTaxRateMast WHERE TaxID = 2 AND WithEffeFrom <= $3 ORDER BY WithEffeFrom DESC LIMIT 1
$$;

-- ULIP charge tables.
CREATE TABLE UXPoliAdmiChar (
    ProdID int, CharStarDate date, CharEndDate date, Mode varchar(5), PaymMode varchar(20),
    SumFrom numeric, SumTo numeric, PremFrom numeric, PremTo numeric, Charges numeric
);
CREATE TABLE UXPremAllocChar (ProdID int, PoliYear int, CharStarDate date, CharEndDate date, Charges numeric);
CREATE TABLE UXFundManaChar (ProdID int, FundID int, CharStarDate date, CharEndDate date, Charges numeric);
CREATE TABLE UXMortChar (
    ProdID int, PaymMode varchar(20), TermFrom int, TermTo int, PPTFrom int, PPTTo int, Age int, Rate numeric
);
CREATE TABLE UXULIPMiscCharges (ProdID int, CharDesc varchar(50), Charges numeric);

CREATE FUNCTION spPremAllocChargesDataGet(int, date) RETURNS SETOF UXPremAllocChar LANGUAGE sql AS $$
    SELECT * FROM UXPremAllocChar WHERE ProdID = $1 AND $2 BETWEEN CharStarDate AND CharEndDate ORDER BY PoliYear
$$;

-- ULIP product settings, calculation rules, cash-flow descriptions and fund returns.
CREATE TABLE UXULIPProd (ProdID int, MortCharge varchar(1));
CREATE TABLE UXUlipCalcRules (InsuID int, SequOfCalc int, CalcRule varchar(50));
CREATE TABLE UXFundRetu (FundID int, FundName varchar(50), CurrNav numeric, CurrNavDate date, Anu1Year numeric);
CREATE TABLE UXProdCashFlowMast (ProdID int, CashFlowRuleId int, CashFlowDesc varchar(50));

-- NAV history and the funds each user follows.
CREATE TABLE UXFundNAV (FundID int, NAVDate date, NAV numeric);
CREATE TABLE UCUserFund (UserID int, FundID int);

CREATE FUNCTION spGetNAVTickerMI(int) RETURNS SETOF UXFundRetu LANGUAGE sql AS $$
    SELECT R.* FROM UXFundRetu R INNER JOIN UCUserFund U ON U.FundID = R.FundID WHERE U.UserID = $1 ORDER BY R.FundID
$$;

CREATE FUNCTION spGetNAVTickerDataMI(int) RETURNS SETOF UXFundNAV LANGUAGE sql AS $$
    SELECT N.* FROM UXFundNAV N INNER JOIN UCUserFund U ON U.FundID = N.FundID WHERE U.UserID = $1
    ORDER BY N.FundID, N.NAVDate
$$;

-- The NAV on the latest date on or before the transaction date.
CREATE FUNCTION spGetNAVMI(int, timestamp) RETURNS SETOF numeric LANGUAGE sql AS $$
    SELECT NAV FROM UXFundNAV WHERE FundID = $1 AND NAVDate <= $2 ORDER BY NAVDate DESC LIMIT 1
$$;

CREATE FUNCTION spLastNAVDateGet() RETURNS date LANGUAGE sql AS $$
    SELECT max(NAVDate) FROM UXFundNAV
$$;

-- Letter head, the database server's address, themes.
CREATE TABLE UCLettHead (CompName varchar(100), Address varchar(200), Phone varchar(30));
CREATE TABLE UCThemMast (ThemCode varchar(10), ThemName varchar(50));

CREATE FUNCTION spLetterHeadGet() RETURNS SETOF UCLettHead LANGUAGE sql AS $$
    SELECT * FROM UCLettHead
$$;

CREATE FUNCTION SPServerHost() RETURNS TABLE (HostName text) LANGUAGE sql AS $$
    SELECT host(inet_server_addr())
$$;

CREATE FUNCTION spThemeGet() RETURNS SETOF UCThemMast LANGUAGE sql AS $$
    SELECT * FROM UCThemMast ORDER BY ThemCode
$$;

-- Policies.
CREATE TABLE UXPolicy (PoliKey int PRIMARY KEY, PoliNumb varchar(15), InsuID int, CommDate date, PaymMode varchar(1));

-- Count of the insurer's policies with that number, other than the given key.
CREATE FUNCTION spPolicyIsExist(int, varchar, int) RETURNS TABLE (PoliCount int) LANGUAGE sql AS $$
    SELECT count(*)::int FROM UXPolicy WHERE PoliKey <> $1 AND PoliNumb = $2 AND InsuID = $3
$$;

-- An empty policy number counts all the insurer's policies.
CREATE FUNCTION spGetExistingPoliciesForInsurer(int, varchar) RETURNS bigint LANGUAGE sql AS $$
    SELECT count(*) FROM UXPolicy WHERE InsuID = $1 AND ($2 = '' OR PoliNumb = $2)
$$;

-- Application settings; 13 backup days, 14 backup path, 16 take backup, 17 hide customer login.
CREATE TABLE UCApplSett (SettID int PRIMARY KEY, SettValu varchar(200));

CREATE FUNCTION spApplSettValuGet(int) RETURNS varchar LANGUAGE sql AS $$
    SELECT SettValu FROM UCApplSett WHERE SettID = $1
$$;

CREATE FUNCTION spHideCustomerLogin(boolean) RETURNS void LANGUAGE sql AS $$
    INSERT INTO UCApplSett VALUES (17, $1) ON CONFLICT (SettID) DO UPDATE SET SettValu = EXCLUDED.SettValu
$$;

-- Product groups.
CREATE TABLE UXProdGrouNameMapp (ProdID int, ProdGrouID int);
CREATE TABLE SXProdGrouMast (ProdGrouID int, ProdGrouName varchar(50));

-- Groups and their members.
CREATE TABLE UCGrouDeta (MembID int, GrouID int, HowToAddr varchar(50), Salutation varchar(20), ShorName varchar(50));
CREATE TABLE UCGrouMast (GrouID int, GrouCode varchar(20), GrouName varchar(100), HeadMembId int);

-- The connection's own temporary tables, named as SQL Server's # tables.
CREATE FUNCTION spDropTempTable(varchar) RETURNS void LANGUAGE plpgsql AS $$
BEGIN
    EXECUTE format('DROP TABLE IF EXISTS pg_temp.%I', $1);
END
$$;

CREATE FUNCTION spInsertInTempTable(varchar, varchar) RETURNS void LANGUAGE plpgsql AS $$
BEGIN
    EXECUTE format('INSERT INTO pg_temp.%I VALUES ($1)', '#' || $1) USING $2::int;
END
$$;

-- Insurers and the ones each user may see.
CREATE TABLE UXInsuMast (InsuID int, InsuName varchar(100));
CREATE TABLE UCUserInsu (UserID int, InsuID int);

CREATE FUNCTION spGetFilteredInsurer(int) RETURNS SETOF UXInsuMast LANGUAGE sql AS $$
    SELECT I.* FROM UXInsuMast I INNER JOIN UCUserInsu U ON U.InsuID = I.InsuID WHERE U.UserID = $1 ORDER BY I.InsuID
$$;

-- Database versions, and the lowest database version each application version needs.
CREATE TABLE UCDBVersion (MajorVer int, MinorVer int, BuildVer int);
CREATE TABLE UCMinDBVersion (
    ApplMajorVer int, ApplMinorVer int, ApplBuildVer int, DBMajorVer int, DBMinorVer int, DBBuildVer int
);

CREATE FUNCTION spCurrentDBVersionGet() RETURNS SETOF UCDBVersion LANGUAGE sql AS $$
    SELECT * FROM UCDBVersion ORDER BY MajorVer DESC, MinorVer DESC, BuildVer DESC LIMIT 1
$$;

CREATE FUNCTION spMinDBVersionGet(int, int, int) RETURNS SETOF UCMinDBVersion LANGUAGE sql AS $$
    SELECT * FROM UCMinDBVersion WHERE ApplMajorVer = $1 AND ApplMinorVer = $2 AND ApplBuildVer = $3
$$;

-- Scheme data; a lookup goes by ID or by scheme info.
CREATE TABLE UXSchemeData (
    SchemeID int GENERATED ALWAYS AS IDENTITY, ScheInfo varchar(500), OtherInfo varchar(100), LicenseType smallint
);

CREATE FUNCTION spSchemeDataSave(varchar, varchar, int) RETURNS void LANGUAGE sql AS $$
    INSERT INTO UXSchemeData (ScheInfo, OtherInfo, LicenseType) VALUES ($1, $2, $3)
$$;

CREATE FUNCTION spGetSchemeData(int, varchar) RETURNS SETOF UXSchemeData LANGUAGE sql AS $$
    SELECT * FROM UXSchemeData WHERE SchemeID = $1 OR ScheInfo = $2
$$;

-- Commission bills.
CREATE TABLE UXCommBillMast (CommBillID int, BillCode varchar(20), AgenID int);

-- Premium deposits, their log of updates, and the commission receivable of each.
CREATE TABLE UXPremDepo (PremDepoKey int, PoliKey int, TranType varchar(1), Dishonoured smallint);
CREATE TABLE UXPremDepoLog (PremDepoKey int);
CREATE TABLE UXCommReceivable (PremDepoKey int, DueDate date);

CREATE FUNCTION spInsuPolicyCountPremDepo(int) RETURNS bigint LANGUAGE sql AS $$
    SELECT count(*) FROM UXPremDepo WHERE PoliKey = $1
$$;

CREATE FUNCTION spInsuPolicyCheckPremDepoUpdated(int) RETURNS boolean LANGUAGE sql AS $$
    SELECT EXISTS (SELECT 1 FROM UXPremDepoLog L INNER JOIN UXPremDepo D ON D.PremDepoKey = L.PremDepoKey WHERE D.PoliKey = $1)
$$;

CREATE FUNCTION spInsuPolicyPremDepoLastDueDate(int) RETURNS date LANGUAGE sql AS $$
    SELECT max(C.DueDate) FROM UXCommReceivable C INNER JOIN UXPremDepo D ON D.PremDepoKey = C.PremDepoKey WHERE D.PoliKey = $1
$$;

-- Report schedules; RepoType 1 is an intimation.
CREATE TABLE SXRepoSche (ScheID int, RepoType int);
CREATE TABLE UCScheConf (ScheConfID int, ScheID int, TempEmaiUplo text);

-- XIRR transactions; a zero filter matches every row, a group means its members.
CREATE TABLE UXXIRRTran (InsuID int, PoliKey int, FundID int, MembID int, TranDate date, Amount numeric);

CREATE FUNCTION spXIRRTransactionGet(int, int, int, int, int, date) RETURNS SETOF UXXIRRTran LANGUAGE sql AS $$
    SELECT * FROM UXXIRRTran
    WHERE TranDate <= $6 AND ($1 = 0 OR InsuID = $1) AND ($2 = 0 OR PoliKey = $2) AND ($3 = 0 OR FundID = $3)
        AND ($4 = 0 OR MembID = $4) AND ($5 = 0 OR MembID IN (SELECT MembID FROM UCGrouDeta WHERE GrouID = $5))
    ORDER BY TranDate
$$;

-- Premium schedules.
CREATE TABLE UXPoliPremSche (PoliKey int, DueDate date, PaymMode varchar(1), InstPrem numeric);

-- Import structures.
CREATE TABLE UXImpoTranStru (StruID int, LastImpoDate date);
