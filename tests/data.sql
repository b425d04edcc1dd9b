-- Rows the tests read, loaded through DataLib before they run. Dates are ISO.
TRUNCATE UXAddOnSchemeDetail, SXProdCashFlowMast, UXCashFlowRules, UXProdMast, UXCommMast, UCTaxRateMast;

INSERT INTO SXProdCashFlowMast VALUES (1, 10);
INSERT INTO UXCashFlowRules VALUES (10, 15, 1, 5), (10, 15, 2, 6), (10, 0, 1, 2.5);
-- Product 1 works ages as ALB, product 2 as nearest birthday.
INSERT INTO UXProdMast VALUES (1, 1, true, true), (2, 2, false, false);
-- CommID 1 has every bound open, 2 is newer with every bound set, 3 starts after 2020.
INSERT INTO UXCommMast VALUES
    (1, 1, 1, '2019-01-01', 1, 3, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, NULL, 10, 1),
    (2, 1, 1, '2020-01-01', 1, 3, 10, 20, 5, 10, 50000, 200000, 5000, 20000, 18, 50, 'A|H|Q', 20, 2),
    (3, 1, 1, '2021-01-01', 1, 3, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, NULL, 99, 9);
INSERT INTO UCTaxRateMast VALUES (1, 99, '2010-01-01'), (2, 10, '2015-01-01'), (2, 12.5, '2018-01-01');
