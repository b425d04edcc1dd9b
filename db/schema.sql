-- The database objects the DAL reads, in their plainest working form. SQL Server's stored
-- procedures are PostgreSQL functions in schema dbo. Loaded afresh by setup.sh.
SET client_min_messages = warning;
DROP SCHEMA IF EXISTS dbo CASCADE;
CREATE SCHEMA dbo;
SET search_path = dbo;
