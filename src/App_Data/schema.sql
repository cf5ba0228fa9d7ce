-- The site's database (SQLite, read and written through the System.Data.OleDb stand-in).
-- The start command and the tests make App_Data/Data.mdb from this file.
-- Dates are stored as text 'yyyy-MM-dd HH:mm:ss', in the TimeZone setting's time.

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
    UserMaintainStart DATETIME,
    UserMaintainEnd DATETIME,
    ManageMaintainStart DATETIME,
    ManageMaintainEnd DATETIME,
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
    tmwinstart DATETIME,
    tmwinend DATETIME,
    tmwinzmend DATETIME,
    WinState INTEGER DEFAULT 0,
    tmwinmemo TEXT,
    tmManageMemo TEXT,
    TmZma TEXT, TmZmb TEXT, TmZmc TEXT, TmZmd TEXT, TmZme TEXT, TmZmf TEXT, TmZm TEXT
);

CREATE TABLE D3NoWin (
    SysId INTEGER PRIMARY KEY AUTOINCREMENT,
    CoNo TEXT,
    TmWinNo INTEGER,
    tmwinstart DATETIME,
    tmwinend DATETIME,
    WinState INTEGER DEFAULT 0,
    tmwinmemo TEXT,
    tmManageMemo TEXT,
    TmZma TEXT, TmZmb TEXT, TmZmc TEXT
);

CREATE TABLE P3NoWin (
    SysId INTEGER PRIMARY KEY AUTOINCREMENT,
    CoNo TEXT,
    TmWinNo INTEGER,
    tmwinstart DATETIME,
    tmwinend DATETIME,
    WinState INTEGER DEFAULT 0,
    tmwinmemo TEXT,
    tmManageMemo TEXT,
    TmZma TEXT, TmZmb TEXT, TmZmc TEXT
);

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
