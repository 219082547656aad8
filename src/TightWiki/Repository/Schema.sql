-- The wiki's tables, created at start when missing. The sign-in accounts are Identity's tables in the same file.
CREATE TABLE IF NOT EXISTS Profile (
    UserId TEXT NOT NULL PRIMARY KEY,
    AccountName TEXT NOT NULL,
    Navigation TEXT NOT NULL UNIQUE,
    FirstName TEXT NULL,
    LastName TEXT NULL,
    Country TEXT NULL,
    Language TEXT NULL,
    TimeZone TEXT NULL,
    Biography TEXT NULL,
    Avatar BLOB NULL,
    AvatarContentType TEXT NULL,
    CreatedDate TEXT NOT NULL,
    ModifiedDate TEXT NOT NULL
);

CREATE TABLE IF NOT EXISTS Role (
    Id INTEGER PRIMARY KEY,
    Name TEXT NOT NULL UNIQUE COLLATE NOCASE,
    Description TEXT NULL,
    IsBuiltIn INTEGER NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS AccountRole (
    UserId TEXT NOT NULL,
    RoleId INTEGER NOT NULL,
    PRIMARY KEY (UserId, RoleId)
);

CREATE TABLE IF NOT EXISTS Permission (
    Id INTEGER PRIMARY KEY,
    Name TEXT NOT NULL UNIQUE
);

CREATE TABLE IF NOT EXISTS PermissionDisposition (
    Id INTEGER PRIMARY KEY,
    Name TEXT NOT NULL UNIQUE
);

-- Namespace or PageId holds the resource of a rule; "*" in either means every page.
CREATE TABLE IF NOT EXISTS RolePermission (
    Id INTEGER PRIMARY KEY,
    RoleId INTEGER NOT NULL,
    PermissionId INTEGER NOT NULL,
    PermissionDispositionId INTEGER NOT NULL,
    Namespace TEXT NULL,
    PageId TEXT NULL
);

CREATE TABLE IF NOT EXISTS AccountPermission (
    Id INTEGER PRIMARY KEY,
    UserId TEXT NOT NULL,
    PermissionId INTEGER NOT NULL,
    PermissionDispositionId INTEGER NOT NULL,
    Namespace TEXT NULL,
    PageId TEXT NULL
);

CREATE TABLE IF NOT EXISTS Page (
    Id INTEGER PRIMARY KEY,
    Name TEXT NOT NULL,
    Navigation TEXT NOT NULL UNIQUE,
    Namespace TEXT NULL,
    Description TEXT NULL,
    Body TEXT NOT NULL,
    Revision INTEGER NOT NULL,
    IsLocked INTEGER NOT NULL DEFAULT 0,
    CreatedByUserId TEXT NOT NULL,
    CreatedDate TEXT NOT NULL,
    ModifiedByUserId TEXT NOT NULL,
    ModifiedDate TEXT NOT NULL
);

CREATE TABLE IF NOT EXISTS PageRevision (
    PageId INTEGER NOT NULL,
    Revision INTEGER NOT NULL,
    Name TEXT NOT NULL,
    Namespace TEXT NULL,
    Description TEXT NULL,
    Body TEXT NOT NULL,
    ChangeSummary TEXT NULL,
    ChangeAnalysis TEXT NULL,
    Source TEXT NULL,
    ModifiedByUserId TEXT NOT NULL,
    ModifiedDate TEXT NOT NULL,
    PRIMARY KEY (PageId, Revision)
);

CREATE TABLE IF NOT EXISTS PageTag (
    PageId INTEGER NOT NULL,
    Tag TEXT NOT NULL COLLATE NOCASE,
    PRIMARY KEY (PageId, Tag)
);

CREATE TABLE IF NOT EXISTS PageComment (
    Id INTEGER PRIMARY KEY,
    PageId INTEGER NOT NULL,
    UserId TEXT NOT NULL,
    Body TEXT NOT NULL,
    CreatedDate TEXT NOT NULL
);

CREATE TABLE IF NOT EXISTS ApiToken (
    Id INTEGER PRIMARY KEY,
    UserId TEXT NOT NULL,
    Name TEXT NOT NULL,
    TokenHash TEXT NOT NULL UNIQUE,
    CreatedDate TEXT NOT NULL
);

CREATE TABLE IF NOT EXISTS EventLog (
    Id INTEGER PRIMARY KEY,
    Severity TEXT NULL,
    Text TEXT NULL,
    ExceptionText TEXT NULL,
    StackTrace TEXT NULL,
    CreatedDate TEXT NOT NULL
);
