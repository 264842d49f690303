-- The table behind DorrizaEfModel.ssdl; ./site creates it when it is missing.
CREATE TABLE IF NOT EXISTS "ServerChecks" (
    "Id" serial PRIMARY KEY,
    "Name" text NOT NULL,
    "URL" text NOT NULL,
    "CheckPing" bool NOT NULL,
    "CheckHttp" bool NOT NULL,
    "Frequency" int4 NOT NULL,
    "NextCheckDate" timestamp NOT NULL,
    "LastCheckDate" timestamp,
    "Description" text NOT NULL,
    "IsPingOk" bool NOT NULL,
    "IsHttpOk" bool NOT NULL,
    "IsEnabled" bool NOT NULL,
    "Message" text NOT NULL
);
