-- The site's database (SQLite, read and written through the System.Data.OleDb stand-in).
-- The start command and the tests make App_Data/Data.mdb from this file.
-- Dates are text, in the TimeZone setting's time: 'yyyy-MM-dd HH:mm:ss', or as the code writes
-- them (read back with DateTime.Parse). Flags are integers, 1 = on.

-- Companies. TmAutoWin, D3AutoWin, P3AutoWin: 1 = the timer draws that game automatically.
CREATE TABLE CoSystem (
    CoNo TEXT PRIMARY KEY,
    CoName TEXT,
    CoNameCaption TEXT,
    CoBylaw TEXT,
    CoBylawD3 TEXT,
    CoBylawP3 TEXT,
    CoAgreement TEXT,
    ExclusiveModeUse INTEGER DEFAULT 0,
    UserMaintainStart TEXT,
    UserMaintainEnd TEXT,
    ManageMaintainStart TEXT,
    ManageMaintainEnd TEXT,
    TmAutoWin INTEGER DEFAULT 0,
    D3AutoWin INTEGER DEFAULT 0,
    P3AutoWin INTEGER DEFAULT 0
);

-- The current period of each game, one row per company: TmWinNo is the period, betting is open
-- from tmwinstart to tmwinend (tmwinzmend for Tm's regular-number classes), WinState 2 = settled.
-- The drawn numbers: TmZma..TmZmc for D3 and P3 (one digit each); TmZma..TmZmf and the special
-- number TmZm for Tm. They stay NULL until the draw is stored.
CREATE TABLE TmNoWin (
    SysId INTEGER PRIMARY KEY AUTOINCREMENT,
    CoNo TEXT,
    TmWinNo INTEGER,
    tmwinstart TEXT,
    tmwinend TEXT,
    tmwinzmend TEXT,
    WinState INTEGER DEFAULT 0,
    tmwinmemo TEXT,
    tmManageMemo TEXT,
    TmZma TEXT, TmZmb TEXT, TmZmc TEXT, TmZmd TEXT, TmZme TEXT, TmZmf TEXT, TmZm TEXT
);

CREATE TABLE D3NoWin (
    SysId INTEGER PRIMARY KEY AUTOINCREMENT,
    CoNo TEXT,
    TmWinNo INTEGER,
    tmwinstart TEXT,
    tmwinend TEXT,
    WinState INTEGER DEFAULT 0,
    tmwinmemo TEXT,
    tmManageMemo TEXT,
    TmZma TEXT, TmZmb TEXT, TmZmc TEXT
);

CREATE TABLE P3NoWin (
    SysId INTEGER PRIMARY KEY AUTOINCREMENT,
    CoNo TEXT,
    TmWinNo INTEGER,
    tmwinstart TEXT,
    tmwinend TEXT,
    WinState INTEGER DEFAULT 0,
    tmwinmemo TEXT,
    tmManageMemo TEXT,
    TmZma TEXT, TmZmb TEXT, TmZmc TEXT
);


-- Members (SystemUsers), managers (ManageAdmin) and their helpers. xynd is a member's credit,
-- xyndyy what of it is staked; AdminId is the member's manager. unpass 0 = may log in; SessionId
-- is the login's session, enddate its last activity.
CREATE TABLE SystemUsers (
    UserId TEXT, CoNo TEXT, AdminId TEXT, SessionId TEXT, enddate TEXT, unpass INTEGER DEFAULT 0,
    xynd NUMERIC DEFAULT 0, xyndyy NUMERIC DEFAULT 0,
    PRIMARY KEY (CoNo, UserId)
);
CREATE TABLE ManageAdmin (
    AdminId TEXT, CoNo TEXT, SessionId TEXT, enddate TEXT, unpass INTEGER DEFAULT 0,
    PRIMARY KEY (CoNo, AdminId)
);
CREATE TABLE ManageAdmin_Helper (
    AdminId TEXT, CoNo TEXT, SessionId TEXT, enddate TEXT, unpass INTEGER DEFAULT 0,
    PRIMARY KEY (CoNo, AdminId)
);
-- Logins: SessionName is "Userid" for members, "Adminid" for managers.
CREATE TABLE T_SystemSession (SessionId TEXT, SessionName TEXT);

-- Bet classes, one row per manager (AdminId) and class, with the manager's supplement settings.
CREATE TABLE TmClass (
    CoNo TEXT, AdminId TEXT, TmClassId TEXT, TmClassName TEXT, showid INTEGER DEFAULT 0,
    MaxWinMoney NUMERIC DEFAULT 0, AutoSupplement INTEGER DEFAULT 0, AutoTypeSupplement INTEGER DEFAULT 0,
    AutoParamSupplementA NUMERIC DEFAULT 0,
    PRIMARY KEY (CoNo, AdminId, TmClassId)
);
CREATE TABLE D3Class (
    CoNo TEXT, AdminId TEXT, TmClassId TEXT, TmClassName TEXT, showid INTEGER DEFAULT 0,
    MaxWinMoney NUMERIC DEFAULT 0, AutoSupplement INTEGER DEFAULT 0, AutoTypeSupplement INTEGER DEFAULT 0,
    AutoParamSupplementA NUMERIC DEFAULT 0,
    PRIMARY KEY (CoNo, AdminId, TmClassId)
);
CREATE TABLE P3Class (
    CoNo TEXT, AdminId TEXT, TmClassId TEXT, TmClassName TEXT, showid INTEGER DEFAULT 0,
    MaxWinMoney NUMERIC DEFAULT 0, AutoSupplement INTEGER DEFAULT 0, AutoTypeSupplement INTEGER DEFAULT 0,
    AutoParamSupplementA NUMERIC DEFAULT 0,
    PRIMARY KEY (CoNo, AdminId, TmClassId)
);

-- Bet types of a company. TmTypeCaption names the type on the pages (controls "Txt"+caption,
-- "Label"+caption); TmTypeValue is the value that the bet carries. Odds per member level:
-- TmTypePl (a) and TmTypePl_b.._g, TmTypePla a second odds; TmTypeStop(_B.._G) 1 = closed.
-- TmTypeFs(D..A): the rebate in percent of a losing stake. TmAwardJsgs: the column of the draw
-- (v_*win_start) that settles the type.
CREATE TABLE TmType (
    TmTypeId INTEGER PRIMARY KEY, CoNo TEXT, TmClassId TEXT, TmTypeName TEXT, TmTypeCaption TEXT,
    TmTypeValue TEXT,
    TmTypePl NUMERIC, TmTypePl_b NUMERIC, TmTypePl_c NUMERIC, TmTypePl_d NUMERIC, TmTypePl_e NUMERIC,
    TmTypePl_f NUMERIC, TmTypePl_g NUMERIC, TmTypePla NUMERIC DEFAULT 0,
    TmTypeStop INTEGER DEFAULT 0, TmTypeStop_B INTEGER DEFAULT 0, TmTypeStop_C INTEGER DEFAULT 0,
    TmTypeStop_D INTEGER DEFAULT 0, TmTypeStop_E INTEGER DEFAULT 0, TmTypeStop_F INTEGER DEFAULT 0,
    TmTypeStop_G INTEGER DEFAULT 0, TmStepNum INTEGER DEFAULT 0,
    TmTypeFs NUMERIC DEFAULT 1, TmTypeFsD NUMERIC DEFAULT 0, TmTypeFsC NUMERIC DEFAULT 0,
    TmTypeFsB NUMERIC DEFAULT 0, TmTypeFsA NUMERIC DEFAULT 0,
    TmAwardJsgs TEXT, TmAwardJsgsa TEXT
);
CREATE TABLE D3Type (
    TmTypeId INTEGER PRIMARY KEY, CoNo TEXT, TmClassId TEXT, TmTypeName TEXT, TmTypeCaption TEXT,
    TmTypeValue TEXT,
    TmTypePl NUMERIC, TmTypePl_b NUMERIC, TmTypePl_c NUMERIC, TmTypePl_d NUMERIC, TmTypePl_e NUMERIC,
    TmTypePl_f NUMERIC, TmTypePl_g NUMERIC, TmTypePla NUMERIC DEFAULT 0,
    TmTypeStop INTEGER DEFAULT 0, TmTypeStop_B INTEGER DEFAULT 0, TmTypeStop_C INTEGER DEFAULT 0,
    TmTypeStop_D INTEGER DEFAULT 0, TmTypeStop_E INTEGER DEFAULT 0, TmTypeStop_F INTEGER DEFAULT 0,
    TmTypeStop_G INTEGER DEFAULT 0, TmStepNum INTEGER DEFAULT 0,
    TmTypeFs NUMERIC DEFAULT 1, TmTypeFsD NUMERIC DEFAULT 0, TmTypeFsC NUMERIC DEFAULT 0,
    TmTypeFsB NUMERIC DEFAULT 0, TmTypeFsA NUMERIC DEFAULT 0,
    TmAwardJsgs TEXT, TmAwardJsgsa TEXT
);
CREATE TABLE P3Type (
    TmTypeId INTEGER PRIMARY KEY, CoNo TEXT, TmClassId TEXT, TmTypeName TEXT, TmTypeCaption TEXT,
    TmTypeValue TEXT,
    TmTypePl NUMERIC, TmTypePl_b NUMERIC, TmTypePl_c NUMERIC, TmTypePl_d NUMERIC, TmTypePl_e NUMERIC,
    TmTypePl_f NUMERIC, TmTypePl_g NUMERIC, TmTypePla NUMERIC DEFAULT 0,
    TmTypeStop INTEGER DEFAULT 0, TmTypeStop_B INTEGER DEFAULT 0, TmTypeStop_C INTEGER DEFAULT 0,
    TmTypeStop_D INTEGER DEFAULT 0, TmTypeStop_E INTEGER DEFAULT 0, TmTypeStop_F INTEGER DEFAULT 0,
    TmTypeStop_G INTEGER DEFAULT 0, TmStepNum INTEGER DEFAULT 0,
    TmTypeFs NUMERIC DEFAULT 1, TmTypeFsD NUMERIC DEFAULT 0, TmTypeFsC NUMERIC DEFAULT 0,
    TmTypeFsB NUMERIC DEFAULT 0, TmTypeFsA NUMERIC DEFAULT 0,
    TmAwardJsgs TEXT, TmAwardJsgsa TEXT
);

-- A member's limits per class: TmTypeDz the most and TmTypeDd the least on one bet type,
-- TmTypeDc the most on one bet, TmTypeDx the most on the class in one period.
CREATE TABLE TmUserClass (
    CoNo TEXT, UserId TEXT, TmClassId TEXT, TmTypeDz NUMERIC, TmTypeDd NUMERIC, TmTypeDc NUMERIC,
    TmTypeDx NUMERIC,
    PRIMARY KEY (CoNo, UserId, TmClassId)
);
CREATE TABLE D3UserClass (
    CoNo TEXT, UserId TEXT, TmClassId TEXT, TmTypeDz NUMERIC, TmTypeDd NUMERIC, TmTypeDc NUMERIC,
    TmTypeDx NUMERIC,
    PRIMARY KEY (CoNo, UserId, TmClassId)
);
CREATE TABLE P3UserClass (
    CoNo TEXT, UserId TEXT, TmClassId TEXT, TmTypeDz NUMERIC, TmTypeDd NUMERIC, TmTypeDc NUMERIC,
    TmTypeDx NUMERIC,
    PRIMARY KEY (CoNo, UserId, TmClassId)
);

-- Bets. tmDateNo is the period, tmje the stake, TmTypePl/TmTypePla the odds taken, TmNoValue
-- the value bet on. ManageDelete 1 = deleted by a manager; ManageOver 1 = settled.
CREATE TABLE tmWin (
    SysId INTEGER PRIMARY KEY AUTOINCREMENT, ChipType INTEGER, tmDateNo INTEGER, TmTypeId INTEGER,
    ChipNo TEXT, tmnouser INTEGER, tmno TEXT, TmNoValue TEXT, tmnoMemo TEXT, tmje NUMERIC,
    TmTypePl NUMERIC, TmTypePla NUMERIC, cono TEXT, UserId TEXT, IpAddress TEXT, UserLevel INTEGER,
    PercentNumD TEXT, PercentNumC TEXT, PercentNumB TEXT, PercentNumA TEXT, RandomNo TEXT,
    Validate TEXT, PrintNo TEXT, RateMoney NUMERIC, userDate TEXT, ManageDate TEXT,
    ChipSupplement TEXT, ManageId TEXT, ManageDelete INTEGER DEFAULT 0, ManageOver INTEGER DEFAULT 0
);
CREATE TABLE D3Win (
    SysId INTEGER PRIMARY KEY AUTOINCREMENT, ChipType INTEGER, tmDateNo INTEGER, TmTypeId INTEGER,
    ChipNo TEXT, tmnouser INTEGER, tmno TEXT, TmNoValue TEXT, tmnoMemo TEXT, tmje NUMERIC,
    TmTypePl NUMERIC, TmTypePla NUMERIC, cono TEXT, UserId TEXT, IpAddress TEXT, UserLevel INTEGER,
    PercentNumD TEXT, PercentNumC TEXT, PercentNumB TEXT, PercentNumA TEXT, RandomNo TEXT,
    Validate TEXT, PrintNo TEXT, RateMoney NUMERIC, userDate TEXT, ManageDate TEXT,
    ChipSupplement TEXT, ManageId TEXT, ManageDelete INTEGER DEFAULT 0, ManageOver INTEGER DEFAULT 0
);
CREATE TABLE P3Win (
    SysId INTEGER PRIMARY KEY AUTOINCREMENT, ChipType INTEGER, tmDateNo INTEGER, TmTypeId INTEGER,
    ChipNo TEXT, tmnouser INTEGER, tmno TEXT, TmNoValue TEXT, tmnoMemo TEXT, tmje NUMERIC,
    TmTypePl NUMERIC, TmTypePla NUMERIC, cono TEXT, UserId TEXT, IpAddress TEXT, UserLevel INTEGER,
    PercentNumD TEXT, PercentNumC TEXT, PercentNumB TEXT, PercentNumA TEXT, RandomNo TEXT,
    Validate TEXT, PrintNo TEXT, RateMoney NUMERIC, userDate TEXT, ManageDate TEXT,
    ChipSupplement TEXT, ManageId TEXT, ManageDelete INTEGER DEFAULT 0, ManageOver INTEGER DEFAULT 0
);

-- Payouts of a settled period, one row per bet (tmSysNo): tmwin 2 = won, 1 = lost, 0 = tie;
-- tmwinje the member's result.
CREATE TABLE tmWinManage (
    SysId INTEGER PRIMARY KEY AUTOINCREMENT, tmnouser INTEGER, tmwin INTEGER, tmwinje NUMERIC,
    tmSysNo INTEGER, tmDateNo INTEGER, TmTypeId INTEGER, tmno TEXT, tmnoMemo TEXT, tmje NUMERIC,
    TmTypePl NUMERIC, TmTypeFs NUMERIC, TmTypeFsD NUMERIC, TmTypeFsC NUMERIC, TmTypeFsB NUMERIC,
    TmTypeFsA NUMERIC, IpAddress TEXT, validate TEXT, UserLevel INTEGER, RateMoney NUMERIC,
    randomNo TEXT, UserId TEXT, ManageId TEXT, userDate TEXT, CoNo TEXT, PercentNumD TEXT,
    PercentNumC TEXT, PercentNumB TEXT, PercentNumA TEXT, ChipSupplement TEXT
);
CREATE TABLE D3WinManage (
    SysId INTEGER PRIMARY KEY AUTOINCREMENT, tmnouser INTEGER, tmwin INTEGER, tmwinje NUMERIC,
    tmSysNo INTEGER, tmDateNo INTEGER, TmTypeId INTEGER, tmno TEXT, tmnoMemo TEXT, tmje NUMERIC,
    TmTypePl NUMERIC, TmTypeFs NUMERIC, TmTypeFsD NUMERIC, TmTypeFsC NUMERIC, TmTypeFsB NUMERIC,
    TmTypeFsA NUMERIC, IpAddress TEXT, validate TEXT, UserLevel INTEGER, RateMoney NUMERIC,
    randomNo TEXT, UserId TEXT, ManageId TEXT, userDate TEXT, CoNo TEXT, PercentNumD TEXT,
    PercentNumC TEXT, PercentNumB TEXT, PercentNumA TEXT, ChipSupplement TEXT
);
CREATE TABLE P3WinManage (
    SysId INTEGER PRIMARY KEY AUTOINCREMENT, tmnouser INTEGER, tmwin INTEGER, tmwinje NUMERIC,
    tmSysNo INTEGER, tmDateNo INTEGER, TmTypeId INTEGER, tmno TEXT, tmnoMemo TEXT, tmje NUMERIC,
    TmTypePl NUMERIC, TmTypeFs NUMERIC, TmTypeFsD NUMERIC, TmTypeFsC NUMERIC, TmTypeFsB NUMERIC,
    TmTypeFsA NUMERIC, IpAddress TEXT, validate TEXT, UserLevel INTEGER, RateMoney NUMERIC,
    randomNo TEXT, UserId TEXT, ManageId TEXT, userDate TEXT, CoNo TEXT, PercentNumD TEXT,
    PercentNumC TEXT, PercentNumB TEXT, PercentNumA TEXT, ChipSupplement TEXT
);

-- Views. v_*type: the bet types of a company. v_*type_user and v_*class_user: a member's limits
-- per bet type and per class, with Tmje/tmje what the member has staked on it in the current
-- period (bets not deleted).
CREATE VIEW v_tmtype AS
SELECT t.* FROM TmType t JOIN CoSystem c ON c.CoNo = t.CoNo;
CREATE VIEW v_tmtype_user AS
SELECT t.*, u.UserId, u.TmTypeDz, u.TmTypeDd,
    (SELECT coalesce(sum(w.tmje), 0) FROM TmWin w JOIN TmNoWin n ON n.CoNo = w.cono AND n.TmWinNo = w.tmDateNo
     WHERE w.cono = t.CoNo AND w.UserId = u.UserId AND w.TmTypeId = t.TmTypeId AND w.ManageDelete = 0) AS Tmje
FROM TmType t JOIN TmUserClass u ON u.CoNo = t.CoNo AND u.TmClassId = t.TmClassId;
CREATE VIEW v_d3type AS
SELECT t.* FROM D3Type t JOIN CoSystem c ON c.CoNo = t.CoNo;
CREATE VIEW v_d3type_user AS
SELECT t.*, u.UserId, u.TmTypeDz, u.TmTypeDd,
    (SELECT coalesce(sum(w.tmje), 0) FROM D3Win w JOIN D3NoWin n ON n.CoNo = w.cono AND n.TmWinNo = w.tmDateNo
     WHERE w.cono = t.CoNo AND w.UserId = u.UserId AND w.TmTypeId = t.TmTypeId AND w.ManageDelete = 0) AS Tmje
FROM D3Type t JOIN D3UserClass u ON u.CoNo = t.CoNo AND u.TmClassId = t.TmClassId;
CREATE VIEW v_d3class_user AS
SELECT u.*, c.TmClassName,
    (SELECT coalesce(sum(w.tmje), 0) FROM D3Win w JOIN D3NoWin n ON n.CoNo = w.cono AND n.TmWinNo = w.tmDateNo
     JOIN D3Type t ON t.TmTypeId = w.TmTypeId
     WHERE w.cono = u.CoNo AND w.UserId = u.UserId AND t.TmClassId = u.TmClassId AND w.ManageDelete = 0) AS tmje
FROM D3UserClass u JOIN SystemUsers s ON s.CoNo = u.CoNo AND s.UserId = u.UserId
JOIN D3Class c ON c.CoNo = u.CoNo AND c.AdminId = s.AdminId AND c.TmClassId = u.TmClassId;
CREATE VIEW v_p3type AS
SELECT t.* FROM P3Type t JOIN CoSystem c ON c.CoNo = t.CoNo;
CREATE VIEW v_p3type_user AS
SELECT t.*, u.UserId, u.TmTypeDz, u.TmTypeDd,
    (SELECT coalesce(sum(w.tmje), 0) FROM P3Win w JOIN P3NoWin n ON n.CoNo = w.cono AND n.TmWinNo = w.tmDateNo
     WHERE w.cono = t.CoNo AND w.UserId = u.UserId AND w.TmTypeId = t.TmTypeId AND w.ManageDelete = 0) AS Tmje
FROM P3Type t JOIN P3UserClass u ON u.CoNo = t.CoNo AND u.TmClassId = t.TmClassId;
CREATE VIEW v_p3class_user AS
SELECT u.*, c.TmClassName,
    (SELECT coalesce(sum(w.tmje), 0) FROM P3Win w JOIN P3NoWin n ON n.CoNo = w.cono AND n.TmWinNo = w.tmDateNo
     JOIN P3Type t ON t.TmTypeId = w.TmTypeId
     WHERE w.cono = u.CoNo AND w.UserId = u.UserId AND t.TmClassId = u.TmClassId AND w.ManageDelete = 0) AS tmje
FROM P3UserClass u JOIN SystemUsers s ON s.CoNo = u.CoNo AND s.UserId = u.UserId
JOIN P3Class c ON c.CoNo = u.CoNo AND c.AdminId = s.AdminId AND c.TmClassId = u.TmClassId;

-- The draws, from the stored numbers. In the values below 'he' stands only for a tie: the
-- settlement makes every bet a tie whose TmAwardJsgs column holds it. Big/small: 'big'/'small',
-- odd/even: 'odd'/'even', colours: 'red', 'blue', 'green', zodiacs: English names.

-- Mark Six numbers '01'..'49' (two digits, as stored in TmNoWin and bet on): Da 'big' from 25,
-- Xa odd/even, HeDa and HeXa the same of the digit sum (big from 7), Ball the colour, Property
-- the zodiac ('horse' for 01, then backwards a year each: 02 'snake' .. 12 'goat', 13 'horse').
-- 49 is 'he' for Da, Xa, HeDa and HeXa.
CREATE TABLE TmNumber (Number TEXT PRIMARY KEY, Da TEXT, Xa TEXT, HeDa TEXT, HeXa TEXT, Ball TEXT, Property TEXT);
WITH RECURSIVE n(x) AS (SELECT 1 UNION ALL SELECT x + 1 FROM n WHERE x < 49)
INSERT INTO TmNumber SELECT printf('%02d', x),
    CASE WHEN x = 49 THEN 'he' WHEN x >= 25 THEN 'big' ELSE 'small' END,
    CASE WHEN x = 49 THEN 'he' WHEN x % 2 = 1 THEN 'odd' ELSE 'even' END,
    CASE WHEN x = 49 THEN 'he' WHEN x / 10 + x % 10 >= 7 THEN 'big' ELSE 'small' END,
    CASE WHEN x = 49 THEN 'he' WHEN (x / 10 + x % 10) % 2 = 1 THEN 'odd' ELSE 'even' END,
    CASE WHEN x IN (1, 2, 7, 8, 12, 13, 18, 19, 23, 24, 29, 30, 34, 35, 40, 45, 46) THEN 'red'
         WHEN x IN (3, 4, 9, 10, 14, 15, 20, 25, 26, 31, 36, 37, 41, 42, 47, 48) THEN 'blue' ELSE 'green' END,
    CASE (x - 1) % 12 WHEN 0 THEN 'horse' WHEN 1 THEN 'snake' WHEN 2 THEN 'dragon' WHEN 3 THEN 'rabbit'
         WHEN 4 THEN 'tiger' WHEN 5 THEN 'ox' WHEN 6 THEN 'rat' WHEN 7 THEN 'pig' WHEN 8 THEN 'dog'
         WHEN 9 THEN 'rooster' WHEN 10 THEN 'monkey' ELSE 'goat' END
FROM n;

-- A company's Tm draw: TmZm* of the special number TmZm (Da, Xa, Heda, Ball, Property), TmZmA*
-- .. TmZmF* of the regular numbers a..f (Da, Xa, He = digit sum odd/even, Ball, Property);
-- TmZmSum the sum of all seven (Sumda 'big' from 175, Sumxa odd/even), the sum of the six
-- regular ones big from 150 (TmzmzsumDA) and odd/even (TmzmzsumXA); TmZmQS the colour most
-- drawn, the special number counting 1.5, 'he' when two colours share the most.
CREATE VIEW v_tmdraw AS
SELECT d.*, d.zsum + CAST(d.TmZm AS INTEGER) AS TmZmSum,
    CASE WHEN d.zsum + CAST(d.TmZm AS INTEGER) >= 175 THEN 'big' ELSE 'small' END AS TmZmSumda,
    CASE WHEN (d.zsum + CAST(d.TmZm AS INTEGER)) % 2 = 1 THEN 'odd' ELSE 'even' END AS TmZmSumxa,
    CASE WHEN d.zsum >= 150 THEN 'big' ELSE 'small' END AS TmzmzsumDA,
    CASE WHEN d.zsum % 2 = 1 THEN 'odd' ELSE 'even' END AS TmzmzsumXA,
    CASE WHEN qsred > qsblue AND qsred > qsgreen THEN 'red' WHEN qsblue > qsred AND qsblue > qsgreen THEN 'blue'
         WHEN qsgreen > qsred AND qsgreen > qsblue THEN 'green' ELSE 'he' END AS TmZmQS
FROM (
    SELECT w.CoNo AS DrawCoNo, w.TmWinNo, w.WinState, w.TmZma, w.TmZmb, w.TmZmc, w.TmZmd, w.TmZme, w.TmZmf, w.TmZm,
    CAST(w.TmZma AS INTEGER) + CAST(w.TmZmb AS INTEGER) + CAST(w.TmZmc AS INTEGER) + CAST(w.TmZmd AS INTEGER) + CAST(w.TmZme AS INTEGER) + CAST(w.TmZmf AS INTEGER) AS zsum,
    z.Da AS TmZmDa, z.Xa AS TmZmXa, z.HeDa AS TmZmHeda, z.Ball AS TmZmBall, z.Property AS TmZmProperty,
    a.Da AS TmZmADa, a.Xa AS TmZmAXa, a.HeXa AS TmZmAHe, a.Ball AS TmZmABall, a.Property AS TmZmAProperty,
    b.Da AS TmZmBDa, b.Xa AS TmZmBXa, b.HeXa AS TmZmBHe, b.Ball AS TmZmBBall, b.Property AS TmZmBProperty,
    c.Da AS TmZmCDa, c.Xa AS TmZmCXa, c.HeXa AS TmZmCHe, c.Ball AS TmZmCBall, c.Property AS TmZmCProperty,
    d.Da AS TmZmDDa, d.Xa AS TmZmDXa, d.HeXa AS TmZmDHe, d.Ball AS TmZmDBall, d.Property AS TmZmDProperty,
    e.Da AS TmZmEDa, e.Xa AS TmZmEXa, e.HeXa AS TmZmEHe, e.Ball AS TmZmEBall, e.Property AS TmZmEProperty,
    f.Da AS TmZmFDa, f.Xa AS TmZmFXa, f.HeXa AS TmZmFHe, f.Ball AS TmZmFBall, f.Property AS TmZmFProperty,
    (a.Ball = 'red') + (b.Ball = 'red') + (c.Ball = 'red') + (d.Ball = 'red') + (e.Ball = 'red') + (f.Ball = 'red') + 1.5 * (z.Ball = 'red') AS qsred,
    (a.Ball = 'blue') + (b.Ball = 'blue') + (c.Ball = 'blue') + (d.Ball = 'blue') + (e.Ball = 'blue') + (f.Ball = 'blue') + 1.5 * (z.Ball = 'blue') AS qsblue,
    (a.Ball = 'green') + (b.Ball = 'green') + (c.Ball = 'green') + (d.Ball = 'green') + (e.Ball = 'green') + (f.Ball = 'green') + 1.5 * (z.Ball = 'green') AS qsgreen
    FROM TmNoWin w
    LEFT JOIN TmNumber a ON a.Number = w.TmZma
    LEFT JOIN TmNumber b ON b.Number = w.TmZmb
    LEFT JOIN TmNumber c ON c.Number = w.TmZmc
    LEFT JOIN TmNumber d ON d.Number = w.TmZmd
    LEFT JOIN TmNumber e ON e.Number = w.TmZme
    LEFT JOIN TmNumber f ON f.Number = w.TmZmf
    LEFT JOIN TmNumber z ON z.Number = w.TmZm
) d;

-- A company's D3 or P3 draw, digits a b c: TmZmSum a+b+c; TmZm1z 'a;b;c'; TmZm2z and TmZm3z the
-- digits in rising order, in pairs 'xy;xz;yz' and all three 'xyz'; TmZmbs 'ab', TmZmbg 'ac',
-- TmZmsg 'bc', TmZmbsg 'abc'; tmaDa..tmcDa a digit big from 5, tmaXa..tmcXa odd/even;
-- tmabDa, tmacDa, tmbcDa the sum of two digits big from 10, small to 8, 'he' at 9, tmabXa..
-- its odd/even; TmKd the largest digit less the smallest.
CREATE VIEW v_otdraw AS
SELECT Game, DrawCoNo, TmWinNo, WinState, TmZma, TmZmb, TmZmc, a + b + c AS TmZmSum,
    TmZma || ';' || TmZmb || ';' || TmZmc AS TmZm1z, lo || mi || ';' || lo || hi || ';' || mi || hi AS TmZm2z,
    lo || mi || hi AS TmZm3z, TmZma || TmZmb AS TmZmbs, TmZma || TmZmc AS TmZmbg, TmZmb || TmZmc AS TmZmsg,
    TmZma || TmZmb || TmZmc AS TmZmbsg,
    CASE WHEN a >= 5 THEN 'big' ELSE 'small' END AS tmaDa, CASE WHEN b >= 5 THEN 'big' ELSE 'small' END AS tmbDa,
    CASE WHEN c >= 5 THEN 'big' ELSE 'small' END AS tmcDa,
    CASE WHEN a % 2 = 1 THEN 'odd' ELSE 'even' END AS tmaXa, CASE WHEN b % 2 = 1 THEN 'odd' ELSE 'even' END AS tmbXa,
    CASE WHEN c % 2 = 1 THEN 'odd' ELSE 'even' END AS tmcXa,
    CASE WHEN a + b = 9 THEN 'he' WHEN a + b > 9 THEN 'big' ELSE 'small' END AS tmabDa,
    CASE WHEN a + c = 9 THEN 'he' WHEN a + c > 9 THEN 'big' ELSE 'small' END AS tmacDa,
    CASE WHEN b + c = 9 THEN 'he' WHEN b + c > 9 THEN 'big' ELSE 'small' END AS tmbcDa,
    CASE WHEN (a + b) % 2 = 1 THEN 'odd' ELSE 'even' END AS tmabXa,
    CASE WHEN (a + c) % 2 = 1 THEN 'odd' ELSE 'even' END AS tmacXa,
    CASE WHEN (b + c) % 2 = 1 THEN 'odd' ELSE 'even' END AS tmbcXa, hi - lo AS TmKd
FROM (SELECT *, min(a, b, c) AS lo, max(a, b, c) AS hi, a + b + c - min(a, b, c) - max(a, b, c) AS mi FROM (
    SELECT 'D3' AS Game, CoNo AS DrawCoNo, TmWinNo, WinState, TmZma, TmZmb, TmZmc,
        CAST(TmZma AS INTEGER) AS a, CAST(TmZmb AS INTEGER) AS b, CAST(TmZmc AS INTEGER) AS c FROM D3NoWin
    UNION ALL
    SELECT 'P3', CoNo, TmWinNo, WinState, TmZma, TmZmb, TmZmc,
        CAST(TmZma AS INTEGER), CAST(TmZmb AS INTEGER), CAST(TmZmc AS INTEGER) FROM P3NoWin));

-- v_*win_start: the current period's bets (not deleted), with their bet type and the draw.
CREATE VIEW v_TmWin_Start AS
SELECT w.SysId, w.tmDateNo, w.TmTypeId, w.tmje, w.TmTypePl, w.TmTypePla, t.TmTypeFs, t.TmTypeFsD,
    t.TmTypeFsC, t.TmTypeFsB, t.TmTypeFsA, w.IpAddress, w.Validate, w.ManageId, w.ManageDate, w.ManageOver,
    w.cono AS CoNo, t.TmClassId, t.TmAwardJsgs, t.TmAwardJsgsa, t.TmTypeCaption, t.TmTypeValue, w.tmno,
    w.TmNoValue, w.tmnoMemo, w.UserId, w.userDate, w.PercentNumD, w.PercentNumC, w.PercentNumB,
    w.PercentNumA, w.UserLevel, w.RateMoney, w.RandomNo, w.tmnouser, w.ChipSupplement, d.*
FROM tmWin w JOIN TmType t ON t.TmTypeId = w.TmTypeId
JOIN v_tmdraw d ON d.DrawCoNo = w.cono AND d.TmWinNo = w.tmDateNo
WHERE w.ManageDelete = 0;
CREATE VIEW v_d3win_start AS
SELECT w.SysId, w.tmDateNo, w.TmTypeId, w.tmje, w.TmTypePl, w.TmTypePla, t.TmTypeFs, t.TmTypeFsD,
    t.TmTypeFsC, t.TmTypeFsB, t.TmTypeFsA, w.IpAddress, w.Validate, w.ManageId, w.ManageDate, w.ManageOver,
    w.cono AS CoNo, t.TmClassId, t.TmAwardJsgs, t.TmAwardJsgsa, t.TmTypeCaption, t.TmTypeValue, w.tmno,
    w.TmNoValue, w.tmnoMemo, w.UserId, w.userDate, w.PercentNumD, w.PercentNumC, w.PercentNumB,
    w.PercentNumA, w.UserLevel, w.RateMoney, w.RandomNo, w.tmnouser, w.ChipSupplement, d.*
FROM D3Win w JOIN D3Type t ON t.TmTypeId = w.TmTypeId
JOIN v_otdraw d ON d.Game = 'D3' AND d.DrawCoNo = w.cono AND d.TmWinNo = w.tmDateNo
WHERE w.ManageDelete = 0;
CREATE VIEW v_p3win_start AS
SELECT w.SysId, w.tmDateNo, w.TmTypeId, w.tmje, w.TmTypePl, w.TmTypePla, t.TmTypeFs, t.TmTypeFsD,
    t.TmTypeFsC, t.TmTypeFsB, t.TmTypeFsA, w.IpAddress, w.Validate, w.ManageId, w.ManageDate, w.ManageOver,
    w.cono AS CoNo, t.TmClassId, t.TmAwardJsgs, t.TmAwardJsgsa, t.TmTypeCaption, t.TmTypeValue, w.tmno,
    w.TmNoValue, w.tmnoMemo, w.UserId, w.userDate, w.PercentNumD, w.PercentNumC, w.PercentNumB,
    w.PercentNumA, w.UserLevel, w.RateMoney, w.RandomNo, w.tmnouser, w.ChipSupplement, d.*
FROM P3Win w JOIN P3Type t ON t.TmTypeId = w.TmTypeId
JOIN v_otdraw d ON d.Game = 'P3' AND d.DrawCoNo = w.cono AND d.TmWinNo = w.tmDateNo
WHERE w.ManageDelete = 0;

-- Seed: one company with its three games on; its current periods have closed and wait for
-- their draw.
INSERT INTO CoSystem VALUES ('C01', 'Demo Lottery', 'Demo', '[CoName] Mark Six rules of [Co]',
    '[CoName] 3D rules of [Co]', '[CoName] P3 rules of [Co]', 'Agreement of [CoName] ([Co])', 1,
    '2026-01-01 00:00:00', '2026-01-01 01:00:00', '2026-01-01 00:00:00', '2026-01-01 01:00:00',
    1, 1, 1);
INSERT INTO TmNoWin (CoNo, TmWinNo, tmwinstart, tmwinend, tmwinzmend, WinState, tmwinmemo, tmManageMemo)
    VALUES ('C01', 2026001, '2026-01-01 00:00:00', '2026-01-01 21:30:00', '2026-01-01 21:25:00', 0,
    'Members: back soon', 'Managers: back soon');
INSERT INTO D3NoWin (CoNo, TmWinNo, tmwinstart, tmwinend, WinState)
    VALUES ('C01', 2026001, '2026-01-01 00:00:00', '2026-01-01 20:00:00', 0);
INSERT INTO P3NoWin (CoNo, TmWinNo, tmwinstart, tmwinend, WinState)
    VALUES ('C01', 2026001, '2026-01-01 00:00:00', '2026-01-01 20:00:00', 0);

-- The seed company's member m01 (credit 10000) and manager a01.
INSERT INTO SystemUsers (UserId, CoNo, AdminId, SessionId, enddate, unpass, xynd, xyndyy)
    VALUES ('m01', 'C01', 'a01', '', '2026-01-01 00:00:00', 0, 10000, 0);
INSERT INTO ManageAdmin (AdminId, CoNo, SessionId, enddate, unpass) VALUES ('a01', 'C01', '', '2026-01-01 00:00:00', 0);

-- Every class that ClsTmWinMoneyCompute settles, and the member's limits in each.
INSERT INTO TmClass (CoNo, AdminId, TmClassId, TmClassName, showid) VALUES
    ('C01', 'a01', '01', '特码', 1), ('C01', 'a01', '02', '特码大小', 2), ('C01', 'a01', '03', '特码单双', 3),
    ('C01', 'a01', '04', '特码波色', 4), ('C01', 'a01', '05', '正码', 5), ('C01', 'a01', '06', '正码和大小', 6),
    ('C01', 'a01', '07', '正码和单双', 7), ('C01', 'a01', '08', '三全中', 8), ('C01', 'a01', '09', '二全中', 9),
    ('C01', 'a01', '10', '三中二', 10), ('C01', 'a01', '11', '二中特', 11), ('C01', 'a01', '12', '特串', 12),
    ('C01', 'a01', '13', '正码过关', 13), ('C01', 'a01', '14', '特码合数大小', 14), ('C01', 'a01', '15', '合肖', 15),
    ('C01', 'a01', '16', '正一大小', 16), ('C01', 'a01', '17', '正一单双', 17), ('C01', 'a01', '18', '正一合单双', 18),
    ('C01', 'a01', '19', '一肖', 19), ('C01', 'a01', '20', '六肖', 20), ('C01', 'a01', '21', '总和单双', 21),
    ('C01', 'a01', '22', '半波', 22), ('C01', 'a01', '23', '半单双', 23), ('C01', 'a01', '24', '尾数', 24),
    ('C01', 'a01', '25', '五不中', 25), ('C01', 'a01', '26', '正二大小', 26), ('C01', 'a01', '27', '正二单双', 27),
    ('C01', 'a01', '28', '正二波色', 28), ('C01', 'a01', '29', '正三大小', 29), ('C01', 'a01', '30', '正三单双', 30),
    ('C01', 'a01', '31', '正三波色', 31), ('C01', 'a01', '35', '正一波色', 35), ('C01', 'a01', '36', '两波', 36),
    ('C01', 'a01', '37', '七色波', 37), ('C01', 'a01', '38', '二连肖', 38), ('C01', 'a01', '39', '二连尾', 39),
    ('C01', 'a01', '41', '总和大小', 41), ('C01', 'a01', '42', '正码二', 42), ('C01', 'a01', '43', '三连肖', 43),
    ('C01', 'a01', '44', '四连肖', 44), ('C01', 'a01', '45', '二连肖不中', 45), ('C01', 'a01', '46', '三连尾', 46),
    ('C01', 'a01', '47', '四连尾', 47), ('C01', 'a01', '48', '五连尾', 48);
INSERT INTO D3Class (CoNo, AdminId, TmClassId, TmClassName, showid) VALUES
    ('C01', 'a01', '01', '和值', 1), ('C01', 'a01', '02', '一字', 2), ('C01', 'a01', '03', '二字', 3),
    ('C01', 'a01', '04', '直选', 4), ('C01', 'a01', '11', '百位大小', 11), ('C01', 'a01', '12', '十位大小', 12),
    ('C01', 'a01', '13', '个位大小', 13), ('C01', 'a01', '20', '百十和大小', 20), ('C01', 'a01', '21', '百位单双', 21),
    ('C01', 'a01', '25', '和尾', 25), ('C01', 'a01', '26', '百十和尾', 26), ('C01', 'a01', '27', '百个和尾', 27),
    ('C01', 'a01', '28', '十个和尾', 28), ('C01', 'a01', '30', '百十定位', 30), ('C01', 'a01', '31', '百个定位', 31),
    ('C01', 'a01', '32', '十个定位', 32), ('C01', 'a01', '41', '跨度', 41), ('C01', 'a01', '50', '组选', 50),
    ('C01', 'a01', '61', '组三', 61), ('C01', 'a01', '62', '组六', 62), ('C01', 'a01', '63', '复式直选', 63);
INSERT INTO P3Class SELECT * FROM D3Class;
INSERT INTO TmUserClass SELECT CoNo, 'm01', TmClassId, 5000, 10, 5000, 20000 FROM TmClass;
INSERT INTO D3UserClass SELECT CoNo, 'm01', TmClassId, 5000, 10, 5000, 20000 FROM D3Class;
INSERT INTO P3UserClass SELECT CoNo, 'm01', TmClassId, 5000, 10, 5000, 20000 FROM P3Class;

-- A bet type for each class. TmTypeValue: the value a bet on the type carries, compared with
-- the TmAwardJsgs column of the draw as the class's settlement does (see the draw views).
INSERT INTO TmType (TmTypeId, CoNo, TmClassId, TmTypeName, TmTypeCaption, TmTypeValue, TmTypePl, TmTypePla, TmAwardJsgs) VALUES
    (1, 'C01', '01', '特码25', 't01a', '25', 40, 0, 'TmZm'),
    (2, 'C01', '01', '特码13', 't01b', '13', 40, 0, 'TmZm'),
    (3, 'C01', '02', '特码大', 't02a', 'big', 1.95, 0, 'TmZmDa'),
    (4, 'C01', '02', '特码小', 't02b', 'small', 1.95, 0, 'TmZmDa'),
    (5, 'C01', '03', '特码单', 't03a', 'odd', 1.95, 0, 'TmZmXa'),
    (6, 'C01', '04', '特码红波', 't04a', 'red', 2.8, 0, 'TmZmBall'),
    (7, 'C01', '05', '正码25', 't05a', '25', 6.5, 0, 'TmZmz'),
    (8, 'C01', '06', '正码和大', 't06a', 'big', 1.95, 0, 'TmzmzsumDA'),
    (9, 'C01', '07', '正码和单', 't07a', 'odd', 1.95, 0, 'TmzmzsumXA'),
    (10, 'C01', '08', '三全中', 't08a', '01;02;03', 600, 0, 'TmZmzlm'),
    (11, 'C01', '09', '二全中', 't09a', '01;02', 60, 0, 'TmZmzlm'),
    (12, 'C01', '10', '三中二', 't10a', '01;02;03', 20, 100, 'TmZmzt'),
    (13, 'C01', '11', '二中特', 't11a', '01;02', 30, 50, 'TmZmzt'),
    (14, 'C01', '12', '特串', 't12a', '01;25', 130, 0, 'TmZmztc'),
    (15, 'C01', '13', '正码过关', 't13a', 'a-big;b-odd', 3.8, 0, 'zmgg'),
    (16, 'C01', '14', '特码合数大', 't14a', 'big', 1.95, 0, 'TmZmHeda'),
    (17, 'C01', '15', '合肖马羊', 't15a', 'horse;goat', 5.5, 0, 'TmZmProperty'),
    (18, 'C01', '16', '正一大', 't16a', 'big', 1.95, 0, 'TmZmADa'),
    (19, 'C01', '17', '正一单', 't17a', 'odd', 1.95, 0, 'TmZmAXa'),
    (20, 'C01', '18', '正一合单', 't18a', 'odd', 1.95, 0, 'TmZmAHe'),
    (21, 'C01', '19', '一肖马', 't19a', '01.13.25.37.49', 2, 0, 'TmZmz'),
    (22, 'C01', '20', '六肖', 'sx6', 'horse;goat;monkey;rooster;dog;pig', 1.9, 0, 'tmzmproperty'),
    (23, 'C01', '20', '六肖不中', 'sx6n', 'horse;goat;monkey;rooster;dog;pig', 1.9, 0, 'tmzmproperty'),
    (24, 'C01', '21', '总和双', 't21a', 'even', 1.95, 0, 'TmZmSumxa'),
    (25, 'C01', '22', '红大蓝大', 't22a', 'red-big;blue-big', 3, 0, 'tmzmbbda'),
    (26, 'C01', '23', '红单红双', 't23a', 'red-odd;red-even', 3, 0, 'tmzmbbxa'),
    (27, 'C01', '24', '五尾', 't24a', '05.15.25.35.45', 1.8, 0, 'TmZmz'),
    (28, 'C01', '25', '五不中', 't25a', '01;02;03;04;05', 2.2, 0, 'TmZmbz'),
    (29, 'C01', '26', '正二大', 't26a', 'big', 1.95, 0, 'TmZmBDa'),
    (30, 'C01', '27', '正二单', 't27a', 'odd', 1.95, 0, 'TmZmBXa'),
    (31, 'C01', '28', '正二红', 't28a', 'red', 2.8, 0, 'TmZmBBall'),
    (32, 'C01', '29', '正三大', 't29a', 'big', 1.95, 0, 'TmZmCDa'),
    (33, 'C01', '30', '正三单', 't30a', 'odd', 1.95, 0, 'TmZmCXa'),
    (34, 'C01', '31', '正三红', 't31a', 'red', 2.8, 0, 'TmZmCBall'),
    (35, 'C01', '35', '正一红', 't35a', 'red', 2.8, 0, 'TmZmABall'),
    (36, 'C01', '36', '红蓝', 't36a', 'red;blue', 1.4, 0, 'TmZmBall'),
    (37, 'C01', '37', '七色波红', 't37a', 'red', 2.8, 0, 'TmZmQS'),
    (38, 'C01', '38', '二连肖', 't38a', 'Y', 3.5, 0, 'Tmlx'),
    (39, 'C01', '39', '二连尾', 't39a', 'Y', 3, 0, 'tmlw'),
    (40, 'C01', '41', '总和大', 't41a', 'big', 1.95, 0, 'TmZmSumda'),
    (41, 'C01', '42', '正码13', 't42a', '13', 6.5, 0, 'TmZmz'),
    (42, 'C01', '43', '三连肖', 't43a', 'Y', 10, 0, 'Tmlx'),
    (43, 'C01', '44', '四连肖', 't44a', 'Y', 30, 0, 'Tmlx'),
    (44, 'C01', '45', '二连肖不中', 't45a', 'N', 3, 0, 'Tmlx'),
    (45, 'C01', '46', '三连尾', 't46a', 'Y', 8, 0, 'tmlw'),
    (46, 'C01', '47', '四连尾', 't47a', 'Y', 20, 0, 'tmlw'),
    (47, 'C01', '48', '五连尾', 't48a', 'Y', 50, 0, 'tmlw');
INSERT INTO D3Type (TmTypeId, CoNo, TmClassId, TmTypeName, TmTypeCaption, TmTypeValue, TmTypePl, TmTypePla, TmAwardJsgs) VALUES
    (1, 'C01', '01', '和值11', 'c01a', '11', 60, 0, 'TmZmSum'),
    (2, 'C01', '02', '一字4', 'c02a', '4', 3.5, 0, 'TmZm1z'),
    (3, 'C01', '03', '二字47', 'c03a', '47', 20, 0, 'TmZm2z'),
    (4, 'C01', '04', '直选407', 'c04a', '407', 900, 0, 'TmZmbsg'),
    (5, 'C01', '11', '百位大', 'c11a', 'big', 1.95, 0, 'tmaDa'),
    (6, 'C01', '12', '十位小', 'c12a', 'small', 1.95, 0, 'tmbDa'),
    (7, 'C01', '13', '个位大', 'c13a', 'big', 1.95, 0, 'tmcDa'),
    (8, 'C01', '20', '百十和大', 'c20a', 'big', 2, 0, 'tmabDa'),
    (9, 'C01', '21', '百位单', 'c21a', 'odd', 1.95, 0, 'tmaXa'),
    (10, 'C01', '25', '和尾1', 'c25a', '1', 9, 0, 'hswbsg'),
    (11, 'C01', '26', '百十和尾4', 'c26a', '4', 9, 0, 'hswbs'),
    (12, 'C01', '27', '百个和尾1', 'c27a', '1', 9, 0, 'hswbg'),
    (13, 'C01', '28', '十个和尾7', 'c28a', '7', 9, 0, 'hswsg'),
    (14, 'C01', '30', '百十40', 'c30a', '40', 90, 0, 'TmZmbs'),
    (15, 'C01', '31', '百个47', 'c31a', '47', 90, 0, 'TmZmbg'),
    (16, 'C01', '32', '十个07', 'c32a', '07', 90, 0, 'TmZmsg'),
    (17, 'C01', '41', '跨度7', 'c41a', '7', 10, 0, 'TmKd'),
    (18, 'C01', '50', '组选047', 'c50a', '047', 150, 0, 'TmZm3z'),
    (19, 'C01', '61', '组三', 'c61a', '47', 280, 0, 'TmZmbsg'),
    (20, 'C01', '62', '组六', 'c62a', '0347', 150, 0, 'TmZmbsg'),
    (21, 'C01', '63', '复式直选', 'c63a', '4;0;7', 900, 0, 'TmZmbsg');
INSERT INTO P3Type SELECT * FROM D3Type;
UPDATE TmType SET TmTypePl_b = TmTypePl, TmTypePl_c = TmTypePl, TmTypePl_d = TmTypePl, TmTypePl_e = TmTypePl, TmTypePl_f = TmTypePl, TmTypePl_g = TmTypePl;
UPDATE D3Type SET TmTypePl_b = TmTypePl, TmTypePl_c = TmTypePl, TmTypePl_d = TmTypePl, TmTypePl_e = TmTypePl, TmTypePl_f = TmTypePl, TmTypePl_g = TmTypePl;
UPDATE P3Type SET TmTypePl_b = TmTypePl, TmTypePl_c = TmTypePl, TmTypePl_d = TmTypePl, TmTypePl_e = TmTypePl, TmTypePl_f = TmTypePl, TmTypePl_g = TmTypePl;
