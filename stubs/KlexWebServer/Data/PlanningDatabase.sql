-- The web platform's planning database of one exhibition (planning.sqlite), as its stand-in server
-- hands it out: the 38 tables that 001 reads; the program never writes them. It is attached as
-- "planning" beside the local rating database. Ids are TEXT holding upper-case Guids, integers,
-- flags and enums INTEGER, fractions REAL, dates TEXT. Caption tables carry no Sort or
-- AnimalStandardId, as 001's joins name those columns unqualified. The data comes from a second
-- script, e.g. SampleExhibition.sql.

-- Exhibition and version gate
CREATE TABLE Exhibition (ExhibitionId TEXT PRIMARY KEY, ExhibitionName TEXT, City TEXT, StartDate TEXT, EndDate TEXT, Deadline TEXT);
CREATE TABLE WpfAppInfo (MinRequiredWpfAppVersion TEXT, VersionDate TEXT);

-- Exhibitors, organizations, judges, rooms, categories
CREATE TABLE Member (MemberId TEXT PRIMARY KEY, ExhibitionId TEXT, Language TEXT, MemberNumber INTEGER, RingNumber TEXT, FirstName TEXT, LastName TEXT, Salutation TEXT,
  Address1 TEXT, Address2 TEXT, ZipCode TEXT, City TEXT, Phone TEXT, YearOfBirth INTEGER, Email TEXT,
  Orders_CatalogOrderCount INTEGER, Orders_CatalogByEmail INTEGER, Orders_SouvenirMedalOrderCount INTEGER);
CREATE TABLE Organization (OrganizationId TEXT PRIMARY KEY, OrganizationNumber INTEGER, OrganizationCode TEXT, OrganizationName TEXT);
CREATE TABLE MemberOrganization (MemberId TEXT, OrganizationId TEXT);
CREATE TABLE Judge (JudgeId TEXT PRIMARY KEY, ExhibitionId TEXT, FullName TEXT, CarrierName TEXT);
CREATE TABLE Room (RoomId TEXT PRIMARY KEY, ExhibitionId TEXT, RoomName TEXT);
CREATE TABLE Category (CategoryId TEXT PRIMARY KEY, ExhibitionId TEXT, CategoryName TEXT, AnimalStandardId TEXT, Sort INTEGER);

-- Competitions: PointCalculation, RatingAggregation, RankingLevel and MedalDistribution hold enum names
-- (RatingType, RatingAggregationType, RankingLevel, MedalDistribution); RankingMode 'OneTwoTwoFour'
-- ranks continuously.
CREATE TABLE Competition (CompetitionId TEXT PRIMARY KEY, ExhibitionId TEXT, CompetitionName TEXT, PointCalculation TEXT, AnimalStandardId TEXT, RatingAggregation TEXT, RankingLevel TEXT, RankingMode TEXT,
  Champions_BreedChampion_ChampionCode TEXT, Champions_BreedChampion_AnimalMin INTEGER, Champions_ColorChampion_ChampionCode TEXT, Champions_ColorChampion_AnimalMin INTEGER,
  MedalDistribution TEXT, Medals_Gold_Limit INTEGER, Medals_Gold_MedalCode TEXT, Medals_Silver_Limit INTEGER, Medals_Silver_MedalCode TEXT, Medals_Bronze_Limit INTEGER, Medals_Bronze_MedalCode TEXT,
  HasSingleMedal INTEGER, HasSwissChampion INTEGER);
-- A NULL StrikeResult_HasFollowingStrikeResult means no strike result is allowed.
CREATE TABLE CompetitionUnit (UnitId TEXT, CompetitionId TEXT, IsGenderMandatory INTEGER, StrikeResult_HasAtLeastOneMale INTEGER, StrikeResult_HasFollowingStrikeResult INTEGER);
CREATE TABLE CompetitionOrganization (CompetitionOrganizationId TEXT PRIMARY KEY, CompetitionId TEXT, OrganizationId TEXT);
-- RankingListSplitLimit is a percentage (NULL = none); AnimalStatus holds AnimalStatus values.
CREATE TABLE ClubCompetition (ClubCompetitionId TEXT PRIMARY KEY, ExhibitionId TEXT, ClubCompetitionName TEXT, PointCalculation TEXT, RankingListSplitLimit INTEGER,
  MustRestrictByBreed INTEGER, MinRatedAnimalCount INTEGER, MinBreederCount INTEGER, FixAnimalCount INTEGER, RemainingAnimalsFraction REAL);
CREATE TABLE ClubCompetitionAnimalStatus (ClubCompetitionId TEXT, AnimalStatus INTEGER);
CREATE TABLE ClubCompetitionAnimalStandard (ClubCompetitionId TEXT, AnimalStandardId TEXT);
CREATE TABLE ClubCompetitionOrganization (ClubCompetitionOrganizationId TEXT PRIMARY KEY, ClubCompetitionId TEXT, OrganizationId TEXT);
CREATE TABLE ClubCompetitionOrganizationBreed (ClubCompetitionOrganizationId TEXT, BreedId TEXT);

-- Registrations: ColorId NULL registers on the breed; SingleAnimalGender 'm'/'f'; DeletedUtc NULL = active.
CREATE TABLE Registration (RegistrationId TEXT PRIMARY KEY, RegistrationNumber INTEGER, MemberIdRegistered TEXT, UnitId TEXT, BreedId TEXT, ColorId TEXT, CategoryId TEXT, RoomId TEXT,
  AgeClassId TEXT, SingleAnimalGender TEXT, HasAdditionalBox INTEGER, DeletedUtc TEXT);
CREATE TABLE RegistrationCompetition (RegistrationId TEXT, CompetitionId TEXT);
CREATE TABLE RegistrationClubCompetition (RegistrationId TEXT, ClubCompetitionId TEXT);

-- Standards: a standard without verbals is rated with numbers between RatingMin and RatingMax.
CREATE TABLE AnimalStandard (AnimalStandardId TEXT PRIMARY KEY, HasReferenceRating INTEGER, HasRingSize INTEGER, RatingMin REAL, RatingMax REAL,
  HasBreedSizeLevel INTEGER, HasSubGroupLevel INTEGER, HasColorLevel INTEGER, HasAgeClass INTEGER, Sort INTEGER);
CREATE TABLE AnimalStandardCaption (AnimalStandardId TEXT, Language TEXT, AnimalStandardName TEXT);
-- Mixed_IsAnyColorCombinationAllowed NULL = not a mixed unit.
CREATE TABLE Unit (UnitId TEXT PRIMARY KEY, AnimalStandardId TEXT, AnimalCount INTEGER, AnimalBoxCount INTEGER, HasHarmonyPoints INTEGER, Mixed_IsAnyColorCombinationAllowed INTEGER,
  IsMaleFirst INTEGER, IsStrikeResultPossible INTEGER, Sort INTEGER);
CREATE TABLE UnitCaption (UnitId TEXT, Language TEXT, UnitName TEXT);
CREATE TABLE UnitCode (UnitId TEXT, MaleCount INTEGER, FemaleCount INTEGER);
CREATE TABLE AgeClass (AgeClassId TEXT PRIMARY KEY, AnimalStandardId TEXT, Sort INTEGER);
CREATE TABLE AgeClassCaption (AgeClassId TEXT, Language TEXT, AgeClassName TEXT);
CREATE TABLE Verbal (VerbalId TEXT PRIMARY KEY, AnimalStandardId TEXT, Value REAL, Sort INTEGER);
CREATE TABLE VerbalCaption (VerbalId TEXT, Language TEXT, VerbalName TEXT);

-- The breed tree: Node holds breed sizes and sub-groups, then Breed, then Color; a NULL ParentNodeId
-- makes a root node of its standard. ImagePath non-blank = the breed has an image.
CREATE TABLE Node (NodeId TEXT PRIMARY KEY, ParentNodeId TEXT, AnimalStandardId TEXT, Sort INTEGER);
CREATE TABLE NodeCaption (NodeId TEXT, Language TEXT, NodeName TEXT);
CREATE TABLE Breed (BreedId TEXT PRIMARY KEY, ParentNodeId TEXT, AnimalStandardId TEXT, Sort INTEGER, HasAdditionalBoxes INTEGER, IsWeighingNeeded INTEGER, RingSize REAL,
  Godfather TEXT, ImagePath TEXT, BoxTypeId TEXT);
CREATE TABLE BreedCaption (BreedId TEXT, Language TEXT, BreedName TEXT);
CREATE TABLE Color (ColorId TEXT PRIMARY KEY, BreedId TEXT, Sort INTEGER, ReferenceRating REAL);
CREATE TABLE ColorCaption (ColorId TEXT, Language TEXT, ColorName TEXT);
CREATE TABLE ColorCombination (ColorCombinationId TEXT PRIMARY KEY, BreedId TEXT);
CREATE TABLE ColorCombinationColor (ColorCombinationId TEXT, ColorId TEXT);
CREATE TABLE BoxType (BoxTypeId TEXT PRIMARY KEY, Length INTEGER, Width INTEGER, Height INTEGER, AdditionalDimension TEXT);
CREATE TABLE BoxTypeCaption (BoxTypeId TEXT, Language TEXT, BoxTypeName TEXT, Advice TEXT);
