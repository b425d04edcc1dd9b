-- The database objects the DAL reads, in their plainest working form. SQL Server's stored
-- procedures are PostgreSQL functions in schema dbo. Loaded afresh by setup.sh.
SET client_min_messages = warning;
DROP SCHEMA IF EXISTS dbo CASCADE;
CREATE SCHEMA dbo;
SET search_path = dbo;

-- J1: add-on scheme details, one row a scheme type.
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

-- J2, J8: cash-flow rules of a product.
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

-- J3, J6, J8, J15: products.
CREATE TABLE UXProdMast (ProdID int PRIMARY KEY, InsuID int, ALB boolean, JoinLifeAvai boolean);

-- J4, J6: commission rates; a zero or null bound is open.
CREATE TABLE UXCommMast (
    CommID int PRIMARY KEY, ProdID int, InsuID int, WEFDate date,
    PoliYearFrom int, PoliYearTo int, TermFrom int, TermTo int, PPTFrom int, PPTTo int,
    SumFrom numeric, SumTo numeric, AnnuPremFrom numeric, AnnuPremTo numeric, AgeFrom int, AgeTo int,
    PaymMode varchar(20), CommRate numeric, TopUpRate numeric
);

CREATE FUNCTION spCommissionRateDataGet(int, int, date) RETURNS SETOF UXCommMast LANGUAGE sql AS $$
    SELECT * FROM UXCommMast WHERE ProdID = $1 AND InsuID = $2 AND WEFDate <= $3
$$;

-- J5: tax rates; TaxID 2 is service tax.
CREATE TABLE UCTaxRateMast (TaxID int, TaxRate numeric, WithEffeFrom date);

CREATE FUNCTION spServiceTaxGet(int, int, date) RETURNS SETOF numeric LANGUAGE sql AS $$
    SELECT TaxRate FROM UCTaxRateMast WHERE TaxID = 2 AND WithEffeFrom <= $3 ORDER BY WithEffeFrom DESC LIMIT 1
$$;

-- J7: ULIP charge tables.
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

-- J8: ULIP product settings, calculation rules and cash-flow descriptions; J8, J11, J16: fund returns.
CREATE TABLE UXULIPProd (ProdID int, MortCharge varchar(1));
CREATE TABLE UXUlipCalcRules (InsuID int, SequOfCalc int, CalcRule varchar(50));
CREATE TABLE UXFundRetu (FundID int, FundName varchar(50), CurrNav numeric, CurrNavDate date, Anu1Year numeric);
CREATE TABLE UXProdCashFlowMast (ProdID int, CashFlowRuleId int, CashFlowDesc varchar(50));
