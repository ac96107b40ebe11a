CREATE TABLE Log (
    time NVARCHAR(50),
    level NVARCHAR(10),
    logger NVARCHAR(300),
    message NTEXT,
    exception NTEXT
);
