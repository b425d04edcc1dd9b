-- Rows the tests read, loaded through DataLib before they run. Dates are ISO.
TRUNCATE UXAddOnSchemeDetail;
