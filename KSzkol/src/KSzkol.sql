-- KSzkol's base tables, version 0.0: the program runs this on a new database, then UpdataBaz.Start
-- brings the schema to the program's version. Statements end with a semicolon.
CREATE TABLE [Swiadectwa] (
	[SwiadectwoID] int NOT NULL IDENTITY (1,1) PRIMARY KEY,
	[Nazwa] nvarchar(255) NOT NULL,
	[HTML] ntext NULL
);
CREATE TABLE [TypNumeracji] (
	[TypID] int NOT NULL IDENTITY (1,1) PRIMARY KEY,
	[Nazwa] nvarchar(50) NOT NULL,
	[Rodzaj] nvarchar(50) NULL
);
CREATE TABLE [TypSzkolenia] (
	[TypSzkoleniaID] int NOT NULL IDENTITY (1,1) PRIMARY KEY,
	[Nazwa] nvarchar(255) NOT NULL,
	[TypNumeracjiID] int NULL REFERENCES TypNumeracji(TypID),
	[TypNumOsobID] int NULL REFERENCES TypNumeracji(TypID),
	[Dni] smallint NULL,
	[Lat] smallint NULL,
	[Opis] nvarchar(255) NULL,
	[Path] nvarchar(1000) NULL,
	[SwiadectwoID] int NULL REFERENCES Swiadectwa(SwiadectwoID)
);
CREATE TABLE [Firma] (
	[FirmaID] int NOT NULL IDENTITY (1,1) PRIMARY KEY,
	[Nazwa] nvarchar(100) NOT NULL,
	[Adres] nvarchar(255) NULL,
	[Telefon] nvarchar(32) NULL,
	[Email] nvarchar(64) NULL
);
CREATE TABLE [Klienci] (
	[KlientID] int NOT NULL IDENTITY (1,1) PRIMARY KEY,
	[Nazwisko] nvarchar(64) NOT NULL,
	[Imie] nvarchar(64) NULL,
	[Firma] nvarchar(100) NULL,
	[Adres] nvarchar(255) NULL,
	[Telefon] nvarchar(32) NULL,
	[TelefonKom] nvarchar(32) NULL,
	[GG] nvarchar(16) NULL,
	[Email] nvarchar(64) NULL,
	[DataUr] datetime NULL,
	[MiejsceUr] nvarchar(64) NULL,
	[WojewodztwoUr] nvarchar(64) NULL,
	[Uwagi] nvarchar(255) NULL,
	[FirmaID] int NULL
);
CREATE TABLE [Szkolenia] (
	[SzkolenieNr] nvarchar(15) NOT NULL,
	[TypSzkoleniaID] int NULL REFERENCES TypSzkolenia(TypSzkoleniaID),
	[DateS] datetime NULL,
	[DateKon] datetime NULL,
	[Firma] nvarchar(100) NULL,
	CONSTRAINT [PK__Szkolenia__0000000000000087] PRIMARY KEY ([SzkolenieNr])
);
CREATE UNIQUE INDEX [UQ_Szkolenia_SwiadectwoID] ON [Szkolenia] ([SzkolenieNr]);
CREATE TABLE [SzkolKlienta] (
	[KursantNr] nvarchar(15) NOT NULL,
	[SzkolenieNr] nvarchar(15) NOT NULL,
	[KlientID] int NOT NULL,
	CONSTRAINT [PK__SzkolKlienta__000000000000008C] PRIMARY KEY ([KursantNr]),
	CONSTRAINT [FK_SzkolKlienta_Szkolenia] FOREIGN KEY ([SzkolenieNr]) REFERENCES [Szkolenia] ([SzkolenieNr])
);
CREATE UNIQUE INDEX [UQ_SzkolKlienta_SwiadectwoID] ON [SzkolKlienta] ([KursantNr]);
SET IDENTITY_INSERT [TypNumeracji] ON;
INSERT INTO [TypNumeracji] ([TypID], [Nazwa], [Rodzaj]) VALUES (-1, '(brak)', '');
SET IDENTITY_INSERT [TypNumeracji] OFF;
INSERT INTO [Swiadectwa] ([Nazwa], [HTML]) VALUES ('Zaświadczenie o ukończeniu szkolenia', '<html><body><h1>Zaświadczenie nr {KURSANTNR}</h1><p>{IMIE} {NAZWISKO}, urodzony(a) {DATA_UR} w {MIEJSCE_UR}, ukończył(a) szkolenie {NAZWASZKOLENIA} nr {SZKOLENIENR}, prowadzone od {DATA_ROZ} do {DATA_KON} przez {FIRMA_SZKOL}.</p><p>Zaświadczenie jest ważne do {DATA_WAZ}.</p><p>Data wydania: {DATA_WYS}</p></body></html>');
