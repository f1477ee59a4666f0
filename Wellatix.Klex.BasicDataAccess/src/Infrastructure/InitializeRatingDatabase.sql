-- The rating database: everything entered at the exhibition. The planning database is attached
-- beside it at run time. Ids are TEXT (upper-case Guids) or INTEGER (max + 1); dates are TEXT.
CREATE TABLE Version (VersionNumber TEXT);
INSERT INTO Version (VersionNumber) VALUES ('Replaced by RatingDatabaseCreator.cs');
CREATE TABLE RatingExhibition (CanAssignBoxNumber INTEGER, Label TEXT);
CREATE TABLE CompetitionInput (CompetitionId TEXT PRIMARY KEY, LastCalculationUtc TEXT);
CREATE TABLE RegistrationInput (RegistrationId TEXT PRIMARY KEY, IsAwardPickedUp INTEGER, HarmonyPoints REAL);
CREATE TABLE RegistrationCompetitionInput (RegistrationId TEXT, CompetitionId TEXT, Rank INTEGER, Award INTEGER, OtherAward TEXT, IsSwissChampion INTEGER, PRIMARY KEY (RegistrationId, CompetitionId));
CREATE TABLE MemberInput (MemberId TEXT PRIMARY KEY, IsCatalogPickedUp INTEGER, IsSouvenirMedalPickedUp INTEGER);
CREATE TABLE Box (BoxId INTEGER PRIMARY KEY, RegistrationId TEXT, JudgeId TEXT, BoxNumber INTEGER);
-- A box number belongs to one box; boxes without a number are not counted.
CREATE UNIQUE INDEX BoxNumberUnique ON Box (BoxNumber);
CREATE TABLE Animal (AnimalId INTEGER PRIMARY KEY, BoxId INTEGER, Gender TEXT, ColorId TEXT, Rating REAL, VerbalId TEXT, SalesPrice REAL, Status INTEGER);
CREATE TABLE AnimalCompetition (AnimalId INTEGER, CompetitionId TEXT, IsBreedChampion INTEGER, IsColorChampion INTEGER, IsSwissChampion INTEGER, PRIMARY KEY (AnimalId, CompetitionId));
CREATE TABLE Catalog (CatalogId INTEGER PRIMARY KEY, Languages TEXT);
CREATE TABLE CatalogItem (CatalogItemId INTEGER PRIMARY KEY, CatalogId INTEGER, Sort INTEGER, Description TEXT, Footer TEXT, IsInCatalog INTEGER, IsTitleOnReport INTEGER, PaperSize TEXT, IsPageNrOnReport INTEGER);
CREATE TABLE CompetitionRankingList (CatalogItemId INTEGER PRIMARY KEY, Title TEXT, CompetitionId TEXT);
CREATE TABLE DefaultCompetitionRankingList (CatalogItemId INTEGER PRIMARY KEY, NodeId TEXT, UnitId TEXT, CategoryId TEXT, OrganizationId TEXT, AgeClassId TEXT,
  HasBreedSizeGroup INTEGER, HasSubGroupGroup INTEGER, HasUnitBreedGroup INTEGER, HasJudgeGroup INTEGER, HasUnitBreedColorGroup INTEGER, HasCategoryGroup INTEGER,
  HasBreedColorGroup INTEGER, HasBreedImageGroup INTEGER, HasColorGroup INTEGER, HasTwoColumns INTEGER, ShowReferenceRating INTEGER, ShowOnlyYoungBreeders INTEGER,
  RatingConditionOperator TEXT, RatingConditionParameter1 TEXT, RatingConditionParameter2 TEXT, StartRank INTEGER, EndRank INTEGER, DetailSorting TEXT, Gender TEXT, ShowChampionType INTEGER);
CREATE TABLE RankingListColumn (RankingListColumnId INTEGER PRIMARY KEY, CatalogItemId INTEGER, ColumnCode TEXT, Sort INTEGER, AnimalRatingsSubColumnCount INTEGER, ReportColumnWidth INTEGER, ColumnName TEXT, NrOfDecimalPlaces INTEGER);
CREATE TABLE WebCatalogFile (WebCatalogFileId INTEGER PRIMARY KEY, CatalogId INTEGER, LinkedFileId TEXT, FileUploadedUtc TEXT);
CREATE TABLE Publication (PublicationId INTEGER PRIMARY KEY, WebCatalogFileId INTEGER, WebPublicationId TEXT, PublicationUtc TEXT);
CREATE TABLE FormLetter (FormLetterId INTEGER PRIMARY KEY, FormLetterName TEXT, Language TEXT, HeaderTitle TEXT, SenderAddress TEXT, CityDate TEXT, Subject TEXT, Text TEXT, VoucherTemplate TEXT,
  Salutation1 INTEGER, Salutation2 INTEGER, Salutation3 INTEGER, ContainsBreedSize INTEGER, ContainsGender INTEGER, ContainsAgeClass INTEGER, ContainsCategory INTEGER);
CREATE TABLE Voucher (VoucherId INTEGER PRIMARY KEY, FormLetterId INTEGER, Count INTEGER, ObjectName TEXT, VoucherOrderType INTEGER);
CREATE TABLE SwissChampionBreed (CompetitionId TEXT, GroupName TEXT, BreedId TEXT);
