-- Rows the tests read, loaded through DataLib before they run. Dates are ISO.
TRUNCATE UXAddOnSchemeDetail, SXProdCashFlowMast, UXCashFlowRules, UXProdMast, UXCommMast, UCTaxRateMast,
    UXPoliAdmiChar, UXPremAllocChar, UXFundManaChar, UXMortChar, UXULIPMiscCharges, UXULIPProd, UXUlipCalcRules,
    UXFundRetu, UXProdCashFlowMast, UXFundNAV, UCUserFund, UCLettHead, UCThemMast, UXPolicy, UCApplSett,
    UXProdGrouNameMapp, SXProdGrouMast, UCGrouDeta, UCGrouMast, UXInsuMast, UCUserInsu, UCDBVersion, UCMinDBVersion,
    UXSchemeData, UXCommBillMast, UXPremDepo, UXPremDepoLog, UXCommReceivable, SXRepoSche, UCScheConf, UXXIRRTran,
    UXPoliPremSche, UXImpoTranStru;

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
-- Product 3 is a ULIP; ProdID 0 holds the mortality rates shared by every product.
INSERT INTO UXPoliAdmiChar VALUES
    (3, '2020-01-01', '2020-12-31', 'R', 'M|Q', 0, 1000000, 0, 100000, 50),
    (3, '2021-01-01', '2021-12-31', 'R', 'M|Q', 0, 1000000, 0, 100000, 60);
INSERT INTO UXPremAllocChar VALUES (3, 1, '2020-01-01', '2020-12-31', 5), (3, 1, '2021-01-01', '2021-12-31', 4);
INSERT INTO UXFundManaChar VALUES (3, 1, '2020-01-01', '2030-12-31', 1.5), (3, 2, '2020-01-01', '2030-12-31', 1.0);
INSERT INTO UXMortChar VALUES (3, 'M|Q', 10, 20, 5, 20, 30, 1.2), (0, 'M|Q|H|Y', 1, 40, 1, 40, 30, 2);
INSERT INTO UXULIPMiscCharges VALUES (3, 'Switch', 100);
INSERT INTO UXULIPProd VALUES (3, 'R');
INSERT INTO UXUlipCalcRules VALUES (1, 2, 'Mortality'), (1, 1, 'Allocation'), (9, 1, 'Default');
INSERT INTO UXFundRetu VALUES (1, 'Equity', 25.5, '2020-06-30', 12.5), (2, 'Debt', 15, '2020-06-29', 7);
INSERT INTO UXProdCashFlowMast VALUES (1, 10, 'Loyalty Addition'), (2, 10, 'Maturity');
-- User 7 follows fund 1.
INSERT INTO UCUserFund VALUES (7, 1);
INSERT INTO UXFundNAV VALUES (1, '2020-06-29', 25), (1, '2020-06-30', 25.5), (2, '2020-07-01', 15.2);
INSERT INTO UCLettHead VALUES ('Acme Insurance Brokers', '1 Main Street', '555-0100');
INSERT INTO UCThemMast VALUES ('B', 'Blue'), ('G', 'Green');
INSERT INTO UXPolicy VALUES
    (1, 'P1', 1, '2020-01-15', 'Q'), (2, 'P2', 1, '2020-03-10', 'Y'), (5, 'P5', 1, '2020-01-15', 'Q'), (6, 'P6', 1, '2019-03-01', 'Y');
INSERT INTO UCApplSett VALUES (13, '7'), (14, '/var/backups/vmgold'), (16, '1');
INSERT INTO UXProdGrouNameMapp VALUES (1, 5);
INSERT INTO SXProdGrouMast VALUES (5, 'Endowment');
-- Group 1 holds members 1 and 2, group 2 members 2 and 3.
INSERT INTO UCGrouDeta VALUES (1, 1, NULL, 'Mr', 'Sharma'), (2, 1, NULL, 'Mrs', 'Sharma'), (2, 2, NULL, 'Mrs', 'Sharma'),
    (3, 2, 'Dear', NULL, 'Neil');
INSERT INTO UCGrouMast VALUES (1, 'G1', 'Sharma family', 2), (2, 'G2', 'O''Neil family', 3);
INSERT INTO UXInsuMast VALUES (1, 'Alpha Life'), (2, 'Beta Life');
INSERT INTO UCUserInsu VALUES (7, 2);
INSERT INTO UCDBVersion VALUES (1, 0, 5), (1, 2, 0), (1, 1, 9);
INSERT INTO UCMinDBVersion VALUES (2, 0, 1, 1, 2, 0), (2, 1, 0, 1, 3, 0);
INSERT INTO UXCommBillMast VALUES (11, 'B1', 4);
-- Policy 20 has no deposit, 21 one, 22 one that is logged, 23 two.
INSERT INTO UXPremDepo VALUES (210, 21, 'P', 0), (220, 22, 'P', 0), (230, 23, 'P', 0), (231, 23, 'P', 0);
INSERT INTO UXPremDepoLog VALUES (220);
INSERT INTO UXCommReceivable VALUES (220, '2020-05-01'), (230, '2020-01-15'), (231, '2020-04-15');
INSERT INTO SXRepoSche VALUES (1, 1), (2, 0);
INSERT INTO UCScheConf VALUES (10, 1, NULL), (11, 2, NULL);
INSERT INTO UXXIRRTran VALUES (1, 1, 1, 1, '2020-01-15', -1000), (1, 1, 1, 1, '2020-04-15', -1000), (1, 2, 1, 3, '2020-03-10', -500);
INSERT INTO UXPoliPremSche VALUES (5, '2020-01-15', 'Q', 2500), (6, '2019-03-01', 'Y', 12000), (2, '2020-03-10', 'Y', 5000),
    (2, '2021-03-10', 'Y', 5000);
INSERT INTO UXImpoTranStru VALUES (1, '2020-01-01');
