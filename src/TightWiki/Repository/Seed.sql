-- The built-in roles, permissions, dispositions and rules, written once into a new database.
INSERT INTO Permission (Id, Name) VALUES (1, 'Read'), (2, 'CreatePage'), (3, 'EditPage'), (4, 'Moderate');

INSERT INTO PermissionDisposition (Id, Name) VALUES (1, 'Allow'), (2, 'Deny');

INSERT INTO Role (Id, Name, Description, IsBuiltIn) VALUES
    (1, 'Administrator', 'Administers the wiki.', 1),
    (2, 'Moderator', 'Edits any page, locked ones too.', 1),
    (3, 'Contributor', 'Reads, creates and edits pages.', 1),
    (4, 'Member', 'Reads pages.', 1),
    (5, 'Anonymous', 'A visitor who is not signed in.', 1);

INSERT INTO RolePermission (RoleId, PermissionId, PermissionDispositionId, Namespace) VALUES
    (1, 1, 1, '*'), (1, 2, 1, '*'), (1, 3, 1, '*'), (1, 4, 1, '*'),
    (2, 1, 1, '*'), (2, 2, 1, '*'), (2, 3, 1, '*'), (2, 4, 1, '*'),
    (3, 1, 1, '*'), (3, 2, 1, '*'), (3, 3, 1, '*'),
    (4, 1, 1, '*'),
    (5, 1, 1, '*');

PRAGMA user_version = 1;
