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
