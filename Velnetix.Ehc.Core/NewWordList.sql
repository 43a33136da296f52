-- The user's new-word list (SQL Server Compact). The host program adds and removes the words,
-- SqlCeBase.IsInNWL looks them up. SqlCeBase runs each statement when it creates the database.
CREATE TABLE NewWordList (
    Word nvarchar(256) NOT NULL PRIMARY KEY
);
