/*
 * Loads an exhibition's registrations from one flat query, along with their exhibitors, boxes,
 * animals, competition results and animal championship flags, and writes the editable input tables
 * back with insert-or-update statements. FillRegistrationsByExhibition walks ordered rows and
 * builds a new object only when the registration, box or animal id on the row differs from the
 * previous row. Each loaded registration subscribes to ReferenceRequest, so that its node and age
 * class can later be fetched by separate single-row queries. Update sends every write for a batch
 * of registrations through one connection and transaction, and accepts change tracking only after
 * the commit succeeds. The competition-oriented fill methods reuse the exhibition load and filter
 * the result in memory.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using Wellatix.Klex.Common;
using Wellatix.Klex.DataAccess;
using Wellatix.Klex.Entities;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Unit = Wellatix.Klex.Entities.Unit;

namespace Wellatix.Klex.BasicDataAccess
{
    /// <summary>
    /// Data access for registrations, built on the shared EntityAccessBase and exposed through
    /// IRegistrationAccess.
    /// </summary>
    internal class RegistrationAccess : EntityAccessBase, IRegistrationAccess
    {
        /// <summary>
        /// Source of every command and connection in this class; the helper accessors are built on
        /// the same instance.
        /// </summary>
        private readonly Database db;

        /// <summary>
        /// Used only by SyncBoxes to insert or update boxes inside the caller's transaction.
        /// </summary>
        private readonly BoxAccess boxAccess;
        /// <summary>
        /// Fallback node lookup for reference requests on a registration that has no Unit.
        /// </summary>
        private readonly MasterData.NodeAccess nodeAccess;
        /// <summary>
        /// Preloads all individuals of the exhibition before the first registration row is
        /// processed.
        /// </summary>
        private readonly IndividualAccess individualAccess;
        /// <summary>
        /// Resolves lazy AgeClass reference requests.
        /// </summary>
        private readonly MasterData.AgeClassAccess ageClassAccess;

        /// <summary>
        /// Creates the helper accessors once per instance, all sharing the given database.
        /// </summary>
        public RegistrationAccess(Database db)
        {
            this.db = db;
            boxAccess = new BoxAccess(db);
            individualAccess = new IndividualAccess(db);
            nodeAccess = new MasterData.NodeAccess(db);
            ageClassAccess = new MasterData.AgeClassAccess(db);
        }

        /// <summary>
        /// Appends to the list without clearing it, in query order, so the list ends up grouped by
        /// standard, unit and registration number. Every unit, category, room, competition and
        /// exhibitor id that appears on a row must exist in the exhibition's collections or in the
        /// preloaded individuals; otherwise a dictionary indexer throws KeyNotFoundException.
        /// Unknown judge ids are the one exception and are skipped.
        /// </summary>
        public void FillRegistrationsByExhibition(IList<Registration> list, Exhibition exhibition)
        {
            // The left joins yield one row per registration, box, animal and competition
            // combination, with nulls where nothing matches. UNION ALL merges regular and club
            // competitions into a single CompetitionId column. The ORDER BY keeps each
            // registration's rows together, and each box's and animal's rows together inside it;
            // the change detection below depends on that grouping.
            const string sql =
				"SELECT "
                + " b.BoxId, b.JudgeId, b.BoxNumber, r.RegistrationId, r.RegistrationNumber, r.UnitId, r.BreedId, r.ColorId, r.CategoryId, r.RoomId, r.SingleAnimalGender, ri.HarmonyPoints, r.HasAdditionalBox, " 
                + " r.AgeClassId, r.MemberIdRegistered, e.ExhibitionId, e.Orders_CatalogOrderCount, e.Orders_CatalogByEmail, e.Orders_SouvenirMedalOrderCount, mi.IsCatalogPickedUp, mi.IsSouvenirMedalPickedUp, ri.IsAwardPickedUp, "
                + " rc.CompetitionId, rci.Rank, rci.Award, rci.OtherAward, rci.IsSwissChampion, "
                + " a.AnimalId, a.Rating, a.VerbalId, a.ColorId as AnimalColorId, a.Gender, a.SalesPrice, a.Status, "
                + " ac.IsBreedChampion, ac.IsColorChampion, ac.IsSwissChampion AS AnimalIsSwissChampion "
                + " FROM Registration r "
                + " INNER JOIN Unit u ON r.UnitId = u.UnitId "
                + " INNER JOIN Member e ON r.MemberIdRegistered = e.MemberId "
                + " LEFT OUTER JOIN Box b ON r.RegistrationId = b.RegistrationId "
                + " LEFT OUTER JOIN RegistrationInput ri ON r.RegistrationId = ri.RegistrationId "
                + " LEFT OUTER JOIN MemberInput mi ON e.MemberId = mi.MemberId "
                + " LEFT OUTER JOIN (SELECT RegistrationId, CompetitionId FROM RegistrationCompetition UNION ALL SELECT RegistrationId, ClubCompetitionId as CompetitionId FROM RegistrationClubCompetition) rc ON r.RegistrationId = rc.RegistrationId "
                + " LEFT OUTER JOIN RegistrationCompetitionInput rci ON r.RegistrationId = rci.RegistrationId AND rc.CompetitionId = rci.CompetitionId "
				+ " LEFT OUTER JOIN Animal a ON b.BoxId = a.BoxId "
				+ " LEFT OUTER JOIN AnimalCompetition ac ON a.AnimalId = ac.AnimalId and rc.CompetitionId = ac.CompetitionId "
                + " WHERE r.DeletedUtc IS NULL ORDER BY u.AnimalStandardId, r.UnitId, r.RegistrationNumber, b.BoxNumber, b.BoxId, a.AnimalId, rc.CompetitionId";

            // Left null and built on the first row only, so an empty result skips the standards
            // walk.
            Dictionary<Guid, Wellatix.Klex.Entities.Unit> unitsById = null;
            // ToDictionary throws if the exhibition holds two entries with the same Id.
            var categoriesById = exhibition.Categories.ToDictionary(c => c.Id);
            var roomsById = exhibition.ExhibitionRooms.ToDictionary(r => r.Id);
            var judgesById = exhibition.Judges.ToDictionary(j => j.Id);
            var competitionsById = exhibition.Competitions.ToDictionary(c => c.Id);

            // Filled once on the first row and keyed by individual Id; each exhibitor's Individual
            // is looked up here by member id.
            var individuals = new Dictionary<Guid, Individual>();
            // One Exhibitor object per member id, shared by all of that member's registrations.
            var exhibitors = new Dictionary<Guid, Exhibitor>();

            // These variables carry the current exhibitor, registration, box and animal from one
            // row to the next.
            Exhibitor exhibitor = null;

            Registration registration = null;
            Box box = null;
            Animal animal = null;

            using (var cmd = db.GetSqlStringCommand(sql))
            using (var reader = db.ExecuteReader(cmd))
            {
                while (reader.Read())
                {
                    // Runs only on the first row, while no registration has been built yet.
                    if (registration == null)
                    {
                        unitsById = exhibition.Standards.SelectMany(s => s.Units).ToDictionary(u => u.Id);

                        // The wrapper keys the dictionary by Id, so the individuals filled in can
                        // be found by exhibitor id below.
                        var individualWrapper = new DictionaryWrapperList<Guid, Individual>(individuals, i => i.Id);
                        individualAccess.FillIndividualsByExhibition(individualWrapper, exhibition);
                    }

                    var registrationId = DataUtil.GetGuid(reader, "RegistrationId");
                    // Example: rows R1/box A, R1/box B, R2 give one new registration for R1 and
                    // one for R2, because consecutive rows with the same id are treated as more
                    // detail of the current registration.
                    var newRegistration = registration == null || registration.Id != registrationId;
                    if (newRegistration)
                    {
                        registration = new Registration();
                        this.InitRegistration(reader, registration);
                        var exhibitorId = DataUtil.GetGuid(reader, "MemberIdRegistered");
                        if (!exhibitors.TryGetValue(exhibitorId, out exhibitor))
                        {
                            exhibitor = new Exhibitor
                            {
                                Id = exhibitorId,
                                Exhibition = exhibition,
                                Individual = individuals[exhibitorId],
                                CatalogOrderCount = DataUtil.LongAsInt(reader, "Orders_CatalogOrderCount"),
                                SouvenirMedalOrderCount = DataUtil.LongAsInt(reader, "Orders_SouvenirMedalOrderCount"),
                                CatalogByEmail = DataUtil.LongAsBool(reader, "Orders_CatalogByEmail"),
                                IsCatalogPickedUp = DataUtil.LongAsBool(reader, "IsCatalogPickedUp"),
                                IsSouvenirMedalPickedUp = DataUtil.LongAsBool(reader, "IsSouvenirMedalPickedUp"),
                            };

                            // Cached so that later registrations of the same member reuse this
                            // instance and its order and pickup values.
                            exhibitors.Add(exhibitorId, exhibitor);
                        }

                        registration.Exhibitor = exhibitor;
                        registration.IsAwardPickedUp = DataUtil.LongAsBool(reader, "IsAwardPickedUp");

                        // Every registration's unit must belong to one of the exhibition's
                        // standards.
                        registration.Unit = unitsById[DataUtil.GetGuid(reader, "UnitId")];

                        var breedId = DataUtil.GetGuid(reader, "BreedId");
                        // The color wins over the breed. Example: ColorId NULL and BreedId B gives
                        // node B; ColorId C gives node C.
                        var nodeId = (reader.IsDBNull(reader.GetOrdinal("ColorId")) ? (Guid?)null : DataUtil.GetGuid(reader, "ColorId")) ?? breedId;

                        // A node missing from the unit's standard stops the whole load with an
                        // exception naming the node, registration and standard.
                        registration.Node = registration.Unit.Standard.FindNode(nodeId)
                            ?? throw new Exception($"NodeId {nodeId} of registration {registrationId} not found in standard {registration.Unit.Standard.Name}/{registration.Unit.Standard.Id}");

                        // Category and room are optional; a NULL column leaves the property unset.
                        if (!reader.IsDBNull(reader.GetOrdinal("CategoryId")))
                        {
                            registration.Category = categoriesById[DataUtil.GetGuid(reader, "CategoryId")];
                        }

                        if (!reader.IsDBNull(reader.GetOrdinal("RoomId")))
                        {
                            registration.ExhibitionRoom = roomsById[DataUtil.GetGuid(reader, "RoomId")];
                        }

                        // Added when first seen, so later rows still extend the same object
                        // through the registration variable.
                        list.Add(registration);
                    }

                    // False when the LEFT JOIN on Box found nothing; the competition part still
                    // runs for such rows.
                    var hasBox = !reader.IsDBNull(reader.GetOrdinal("BoxId"));

                    if (hasBox)
                    {
                        // A new box starts when BoxId changes; repeated rows for the same box (one
                        // per animal or competition) reuse it.
                        if (box == null || box.Id != DataUtil.LongAsInt(reader, "BoxId"))
                        {
                            box = new Box()
                            {
                                Id = DataUtil.LongAsInt(reader, "BoxId"),
                                Number = (int?) DataUtil.GetValue<long?>(reader, "BoxNumber"),
                            };

                            // AcceptChanges straight after Add keeps a loaded box from appearing
                            // as a pending change of the collection.
                            registration.Boxes.Add(box);
                            registration.Boxes.AcceptChanges();
                            box.Registration = registration;

                            // The judge is optional, and a judge id absent from the exhibition is
                            // ignored instead of throwing.
                            if (!reader.IsDBNull(reader.GetOrdinal("JudgeId")))
                            {
                                if (judgesById.TryGetValue(DataUtil.GetGuid(reader, "JudgeId"), out var judge))
                                {
                                    box.Judge = judge;
                                }
                            }
                        }

                        // NULL when the box holds no animal row.
                        var animalId = (int?)DataUtil.GetValue<long?>(reader, "AnimalId");

                        if (animalId.HasValue)
                        {
                            // Animals
                            if (animal == null || animal.Id != animalId.Value)
                            {
                                // Built once per AnimalId; the same animal repeats on one row per
                                // competition.
                                animal = new Animal { Id = animalId.Value, Box = box, SalesPrice = DataUtil.GetValue<double?>(reader, "SalesPrice"), Gender = DataUtil.GetValue<string>(reader, "Gender") };

                                // Reads the judgement columns of the current row into the animal.
                                AnimalAccess.SetJudgement(animal, reader);

                                if (!reader.IsDBNull(reader.GetOrdinal("AnimalColorId")))
                                {
                                    var animalColorId = DataUtil.GetGuid(reader, "AnimalColorId");
                                    // Reuses the registration's node when the animal's color
                                    // matches it, and otherwise searches the descendants of the
                                    // registration's breed.
                                    if (animalColorId == registration.Node.Id)
                                    {
                                        animal.Color = registration.Node;
                                    }
                                    else
                                    {
                                        animal.Color = registration.Breed.FindDescendant(animalColorId);
                                    }
                                }

                                // Reads the status column of the current row.
                                AnimalAccess.SetStatus(animal, reader);

                                box.Animals.Add(animal);
                            }
                        }
                    }

                    // A competition id repeats once per box and animal row of a registration, so
                    // it is handled on every row but added only once.
                    if (!reader.IsDBNull(reader.GetOrdinal("CompetitionId")))
                    {
                        var competitionId = DataUtil.GetGuid(reader, "CompetitionId");
                        // Example: two boxes entered in one competition give two rows and one
                        // RegistrationCompetition.
                        if (!registration.Competitions.Any(rc => rc.Competition.Id == competitionId))
                        {
                            // The competition creates its own registration entry type; only the
                            // DefaultRegistrationCompetition kind takes rank, award, other award
                            // and champion values from the input row.
                            var rc = competitionsById[competitionId].CreateRegistrationCompetitionBase(registration);
                            if (rc is DefaultRegistrationCompetition drc)
                            {
                                drc.Rank = (int?)DataUtil.GetValue<long?>(reader, "Rank");

                                var award = DataUtil.GetValue<long?>(reader, "Award");
                                if (award != null)
                                {
                                    // The stored long is narrowed to byte and then converted to
                                    // the nullable Award enum; NULL leaves Award unset.
                                    drc.Award = (Award?)(byte?)(award.Value);
                                }

                                drc.OtherAward = DataUtil.GetValue<string>(reader, "OtherAward");
                                drc.IsSwissChampion = DataUtil.LongAsBool(reader, "IsSwissChampion");
                            }

                            registration.Competitions.Add(rc);
                            registration.Competitions.AcceptChanges();
                        }

                        // A non-null IsBreedChampion means an AnimalCompetition row joined for
                        // this row's animal and competition, so animal is the animal read on this
                        // same row.
                        if(!reader.IsDBNull(reader.GetOrdinal("IsBreedChampion")))
                        {
                            // Championship flags are attached only for DefaultCompetition; other
                            // competition kinds skip them.
                            var comp = competitionsById[competitionId] as DefaultCompetition;
                            if (comp != null)
                            {
                                var ac = new AnimalCompetition(animal, comp){
                                    IsBreedChampion = DataUtil.LongAsBool(reader, "IsBreedChampion"),
                                    IsColorChampion = DataUtil.LongAsBool(reader, "IsColorChampion"),
                                    IsSwissChampion = DataUtil.LongAsBool(reader, "AnimalIsSwissChampion"),
                                };
                                
                                // Marked as not new so that later saves treat it as already
                                // stored.
                                ac.SetIsNew(false);
                                
                                animal.AnimalCompetitions.Add(ac);
                                animal.AnimalCompetitions.AcceptChanges();                                
                            }
                        }
                    }

                    // Runs once per registration, after the first row's box and competition data.
                    if (newRegistration)
                    {
                        // A registration with no stored box gets its boxes from InitBoxes instead.
                        if (!hasBox)
                        {
                            registration.InitBoxes();

                            // Register.SingleAnimalGender
                            if (registration.Unit.AnimalCount == 1)
                            {
                                // Only units counting one animal take the registration-level
                                // gender.
                                var singleAnimal = registration.Boxes.SelectMany(b => b.Animals).FirstOrDefault();
                                if (singleAnimal != null)
                                {
                                    // A valid stored gender overrides the animal's gender;
                                    // anything else keeps the existing value.
                                    singleAnimal.Gender = GetSingleAnimalGender(reader) ?? singleAnimal.Gender;
                                }
                            }
                        }

                        // Subscribed once per registration, because this block runs only on its
                        // first row.
                        registration.ReferenceRequest += Registration_ReferenceRequest;
                    }
                }
            }
        }

        /// <summary>
        /// Returns "m" or "f"; any other value, including NULL or an empty string, yields null.
        /// </summary>
        private string GetSingleAnimalGender(IDataReader reader)
        {
            var gender = DataUtil.GetValue<string>(reader, "SingleAnimalGender");
            if (gender != "m" && gender != "f")
            {
                return null;
            }
            return gender;
        }

        /// <summary>
        /// Copies the registration's scalar columns from the current row; the numeric columns come
        /// back as long and are converted by DataUtil.
        /// </summary>
        private void InitRegistration(IDataReader reader, Registration registration)
        {
            registration.Id = DataUtil.GetGuid(reader, "RegistrationId");
            registration.Number = DataUtil.LongAsInt(reader, "RegistrationNumber");
            registration.HarmonyPoints = DataUtil.GetValue<double?>(reader, "HarmonyPoints");
            registration.HasAdditionalBox = DataUtil.LongAsBool(reader, "HasAdditionalBox");
            registration.IsAwardPickedUp = DataUtil.LongAsBool(reader, "IsAwardPickedUp");
        }

        /// <summary>
        /// Answers lazy reference requests for "Node" and "AgeClass" with a fresh database read
        /// each time; other property names leave the args unchanged. Both cases cast the args to
        /// ObjectReferenceRequestEventArgs and throw InvalidCastException for any other args type.
        /// </summary>
        void Registration_ReferenceRequest(object sender, ReferenceRequestEventArgs e)
        {
            var r = (Registration) sender;

            switch (e.PropertyName)
            {
                case "Node":
                {
                    var args = (ObjectReferenceRequestEventArgs) e;
                    // Throws if the registration row no longer exists.
                    var nodeId = GetNodeId(r.Id);
                    Node node;
                    // With a unit, the node is found in the unit's standard; without one, it is
                    // loaded directly by id.
                    if (r.Unit != null)
                    {
                        node = r.Unit.Standard.FindNode(nodeId);
                    }
                    else
                    {
                        node = nodeAccess.GetNodeById(nodeId);
                    }
                        
                    args.ReferenceObject = node;
                }
                    break;
                case "AgeClass":
                {
                    var args = (ObjectReferenceRequestEventArgs)e;
                    var ageClassId = GetAgeClassId(r.Id);
                    // A NULL age class leaves ReferenceObject untouched.
                    if (ageClassId.HasValue)
                    {
                        args.ReferenceObject = ageClassAccess.GetAgeClassById(ageClassId.Value);
                    }
                }
                    break;
            }
        }

        /// <summary>
        /// Applies the same color-else-breed rule as the bulk load. A missing row throws, and the
        /// reader is closed first.
        /// </summary>
        private Guid GetNodeId(Guid registrationId)
        {
            var parameterName = db.BuildParameterName("RegistrationId");
            using (var cmd = db.GetSqlStringCommand("SELECT BreedId, ColorId FROM Registration WHERE RegistrationId = " + parameterName))
            {
                SqlParameters.AddGuidParameter(db, cmd, parameterName, registrationId);
                using (var reader = db.ExecuteReader(cmd))
                {
                    Guid result;
                    if (reader.Read())
                    {
                        var breedId = DataUtil.GetGuid(reader, "BreedId");
                        result = (reader.IsDBNull(reader.GetOrdinal("ColorId")) ? (Guid?)null : DataUtil.GetGuid(reader, "ColorId")) ?? breedId;

                    }
                    else
                    {
                        reader.Close();
                        throw new Exception(string.Format("No Registration row was found with RegistrationId={0}.", registrationId));
                    }
                    reader.Close();
                    return result;
                }
            }
        }

        /// <summary>
        /// ExecuteScalar gives null when no row matches and DBNull when the column is NULL; both
        /// become an empty Guid?. Parsing through ToString accepts the value whether the provider
        /// returns a Guid or a string.
        /// </summary>
        private Guid? GetAgeClassId(Guid registrationId)
        {
            var parameterName = db.BuildParameterName("RegistrationId");

            using (var cmd = db.GetSqlStringCommand("SELECT AgeClassId from Registration WHERE RegistrationId = " + parameterName))
            {
                SqlParameters.AddGuidParameter(db, cmd, parameterName, registrationId);
                var result = db.ExecuteScalar(cmd);

                return result != null && result != DBNull.Value
                    ? Guid.Parse(result.ToString())
                    : new Guid?();
            }
        }

        /// <summary>
        /// Loads the whole exhibition, flattens every registration's competition entries, and
        /// appends to the list only those whose Competition equals the given one.
        /// </summary>
        public void FillRegistrationCompetitionsByCompetition(IList list, Competition competition)
        {
            List<Registration> regs = new List<Registration>();
            this.FillRegistrationsByCompetition(regs, competition);
            var regsByCompetition = from r in regs
                from c in r.Competitions
                    select c;

            foreach (var rc in regsByCompetition)
            {
                if (rc.Competition.Equals(competition))
                {
                    list.Add(rc);
                }
            }
        }

        /// <summary>
        /// Loads the whole competition.Exhibition, then appends only the registrations that have an
        /// entry whose competition Id matches.
        /// </summary>
        private void FillRegistrationsByCompetition(List<Registration> list, Competition competition)
        {
            List<Registration> regs = new List<Registration>();
            this.FillRegistrationsByExhibition(regs, competition.Exhibition);
            list.AddRange(regs.Where(r => r.Competitions.Any(c => c.Competition.Id == competition.Id)));

        }

        /// <summary>
        /// The three upsert commands are prepared once and reused for every registration with new
        /// parameter values. All writes, box syncing included, share one connection and
        /// transaction. Any exception rolls everything back and is rethrown, before change tracking
        /// is accepted, so the objects still hold their pending changes.
        /// </summary>
        public void Update(IEnumerable<Registration> registrations)
        {
            using (var conn = db.CreateConnection())
            using (var updateRegInDbCmd = CreateUpdateRegistrationInputCommand())
            using (var updateRegCompInDbCmd = CreateUpdateRegistrationCompetitionsCommand())
            using (var updateMemberCmd = CreateUpdateMemberInputCommand())
            {
                conn.Open();
                // Commands from GetSqlStringCommand have no connection, so each one is bound to
                // this connection and transaction before use.
                var transaction = conn.BeginTransaction();
                updateRegInDbCmd.Connection = conn;
                updateRegInDbCmd.Transaction = transaction;
                updateRegCompInDbCmd.Connection = conn;
                updateRegCompInDbCmd.Transaction = transaction;

                updateMemberCmd.Connection = conn;
                updateMemberCmd.Transaction = transaction;

                try
                {
                    foreach (var registration in registrations)
                    {
                        UpdateRegistrationInput(registration, updateRegInDbCmd);
                        UpdateRegistrationCompetitions(registration, updateRegCompInDbCmd);
                        // Runs once per registration, so an exhibitor with several registrations
                        // is upserted repeatedly with the same values.
                        UpdateMemberInput(registration.Exhibitor, updateMemberCmd);
                        // Box writes join the same transaction through BoxAccess.
                        SyncBoxes(registration.Boxes, transaction);
                    }
                    // Change tracking is accepted only after the commit, so a failed commit leaves
                    // the collections marked as changed.
                    transaction.Commit();
                    foreach(var registration in registrations)
                    {
                        registration.Competitions.AcceptChanges();
                        registration.Boxes.AcceptChanges();
                    }
                }
                catch
                {
                    transaction.Rollback();
                    throw;
                }
            }
        }

        /// <summary>
        /// New boxes are inserted and every other box is updated, whether or not it changed.
        /// </summary>
        private void SyncBoxes(IEnumerable<Box> boxes, DbTransaction transaction)
        {
            foreach (var box in boxes)
            {
                if (box.IsNew)
                {
                    boxAccess.Insert(box, transaction);
                }
                else
                {
                    boxAccess.Update(box, transaction);
                }
            }
        }

        /// <summary>
        /// Upsert keyed on RegistrationId; the same named parameters feed both the VALUES list and
        /// the UPDATE SET. Parameters are declared without values and filled by
        /// UpdateRegistrationInput.
        /// </summary>
        private DbCommand CreateUpdateRegistrationInputCommand()
        {
            string sql = "INSERT INTO RegistrationInput (RegistrationId, IsAwardPickedUp, HarmonyPoints) VALUES (  "
                         + db.BuildParameterName("RegistrationId") + ", "
                         + db.BuildParameterName("IsAwardPickedUp") + ", "
                         + db.BuildParameterName("HarmonyPoints")
                         + ") ON CONFLICT (RegistrationId) DO UPDATE SET IsAwardPickedUp = "
                         + db.BuildParameterName("IsAwardPickedUp")
                         + " , HarmonyPoints = "
                         + db.BuildParameterName("HarmonyPoints");


            var cmd = db.GetSqlStringCommand(sql);

            SqlParameters.AddGuidParameter(db, cmd, db.BuildParameterName("RegistrationId"));
            db.AddInParameter(cmd, db.BuildParameterName("IsAwardPickedUp"), DbType.Int64);
            db.AddInParameter(cmd, db.BuildParameterName("HarmonyPoints"), DbType.Double);

            return cmd;
        }

        /// <summary>
        /// The flag is sent as 1 or 0 for the Int64 column; HarmonyPoints passes its nullable value
        /// straight through.
        /// </summary>
        private void UpdateRegistrationInput(Registration registration, DbCommand cmd)
        {
            SqlParameters.SetGuidParameterValue(db, cmd, db.BuildParameterName("RegistrationId"), registration.Id);
            db.SetParameterValue(cmd, db.BuildParameterName("IsAwardPickedUp"), registration.IsAwardPickedUp ? 1 : 0);
            db.SetParameterValue(cmd, db.BuildParameterName("HarmonyPoints"), registration.HarmonyPoints);
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Upsert keyed on the pair (RegistrationId, CompetitionId), so each registration holds one
        /// input row per competition.
        /// </summary>
        private DbCommand CreateUpdateRegistrationCompetitionsCommand()
        {
            string sql = "INSERT INTO RegistrationCompetitionInput "
                         + " (RegistrationId, CompetitionId, Rank, Award, OtherAward, IsSwissChampion) VALUES ("
                         + db.BuildParameterName("RegistrationId") + ", "
                         + db.BuildParameterName("CompetitionId") + ", "
                         + db.BuildParameterName("Rank") + ", "
                         + db.BuildParameterName("Award") + ", "
                         + db.BuildParameterName("OtherAward") + ", " 
                         + db.BuildParameterName("IsSwissChampion")  
                         + " ) ON CONFLICT (RegistrationId, CompetitionId)"
                         + " DO UPDATE SET "
                         + " Rank = " + db.BuildParameterName("Rank") + ", "
                         + " Award = " + db.BuildParameterName("Award") + ", "
                         + " OtherAward = " + db.BuildParameterName("OtherAward") + ", "
                         + " IsSwissChampion = " + db.BuildParameterName("IsSwissChampion");

            var cmd = db.GetSqlStringCommand(sql);

            SqlParameters.AddGuidParameter(db, cmd, db.BuildParameterName("RegistrationId"));
			SqlParameters.AddGuidParameter(db, cmd, db.BuildParameterName("CompetitionId"));
            db.AddInParameter(cmd, db.BuildParameterName("Rank"), DbType.Int64);
            db.AddInParameter(cmd, db.BuildParameterName("Award"), DbType.Int64);
            db.AddInParameter(cmd, db.BuildParameterName("OtherAward"), DbType.String);
            db.AddInParameter(cmd, db.BuildParameterName("IsSwissChampion"), DbType.Int64);

            return cmd;
        }

        /// <summary>
        /// RegistrationId is set once, and then the command runs once per
        /// DefaultRegistrationCompetition; other entry kinds are not written here.
        /// </summary>
        private void UpdateRegistrationCompetitions(Registration registration, DbCommand cmd)
        {
            SqlParameters.SetGuidParameterValue(db, cmd, db.BuildParameterName("RegistrationId"), registration.Id);

            foreach (var rc in registration.Competitions.OfType<DefaultRegistrationCompetition>())
            {
                SqlParameters.SetGuidParameterValue(db, cmd, db.BuildParameterName("CompetitionId"), rc.Competition.Id);
                // A missing rank is stored as NULL instead of keeping any earlier value.
                db.SetParameterValue(cmd, db.BuildParameterName("Rank"), rc.Rank ?? (object)DBNull.Value);
                // Blank text is stored as NULL. Example: "  " becomes NULL and "Best in show" is
                // stored unchanged.
                db.SetParameterValue(cmd, db.BuildParameterName("OtherAward"),
                    !string.IsNullOrWhiteSpace(rc.OtherAward) ? rc.OtherAward : (object)DBNull.Value);
                db.SetParameterValue(cmd, db.BuildParameterName("Award"), rc.Award ?? (object)DBNull.Value);
                db.SetParameterValue(cmd, db.BuildParameterName("IsSwissChampion"), rc.IsSwissChampion ? 1 : 0);

                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Needs a command from CreateUpdateMemberInputCommand, whose parameter names it fills.
        /// </summary>
        private void UpdateMemberInput(Exhibitor exhibitor, DbCommand cmd)
        {
            SqlParameters.SetGuidParameterValue(db, cmd, db.BuildParameterName("MemberId"), exhibitor.Id);
            db.SetParameterValue(cmd, db.BuildParameterName("IsCatalogPickedUp"), exhibitor.IsCatalogPickedUp);
            db.SetParameterValue(cmd, db.BuildParameterName("IsSouvenirMedalPickedUp"), exhibitor.IsSouvenirMedalPickedUp);
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Upsert keyed on MemberId for the two pickup flags, with parameters declared without
        /// values.
        /// </summary>
        private DbCommand CreateUpdateMemberInputCommand()
        {
            string sql = "INSERT INTO MemberInput (MemberId, IsCatalogPickedUp, IsSouvenirMedalPickedUp) VALUES (  "
                         + db.BuildParameterName("MemberId") + ", "
                         + db.BuildParameterName("IsCatalogPickedUp") + ", "
                         + db.BuildParameterName("IsSouvenirMedalPickedUp")
                         + ") ON CONFLICT (MemberId) DO UPDATE SET IsCatalogPickedUp = "
                         + db.BuildParameterName("IsCatalogPickedUp")
                         + " , IsSouvenirMedalPickedUp = "
                         + db.BuildParameterName("IsSouvenirMedalPickedUp");

            var cmd = db.GetSqlStringCommand(sql);

            SqlParameters.AddGuidParameter(db, cmd, db.BuildParameterName("MemberId"));
            db.AddInParameter(cmd, db.BuildParameterName("IsCatalogPickedUp"), DbType.Int64);
            db.AddInParameter(cmd, db.BuildParameterName("IsSouvenirMedalPickedUp"), DbType.Int64);

            return cmd;
        }

        /// <summary>
        /// Standalone upsert of the award flag only, run outside any transaction. On conflict only
        /// IsAwardPickedUp changes, so HarmonyPoints keeps its stored value.
        /// </summary>
        public void UpdateIsAwardPickedUp(Registration registration)
        {
            string sql = "INSERT INTO RegistrationInput"
                + " (RegistrationId, IsAwardPickedUp) VALUES ("
                + db.BuildParameterName("RegistrationId") + ", " + db.BuildParameterName("IsAwardPickedUp") + ") "
                + "ON CONFLICT (RegistrationId) DO UPDATE SET "
                + " IsAwardPickedUp = " + db.BuildParameterName("IsAwardPickedUp");

            var cmd = db.GetSqlStringCommand(sql);
            SqlParameters.AddGuidParameter(db, cmd, db.BuildParameterName("RegistrationId"), registration.Id);
            db.AddInParameter(cmd, db.BuildParameterName("IsAwardPickedUp"), DbType.Int64, registration.IsAwardPickedUp ? 1 : 0);

            db.ExecuteNonQuery(cmd);
        }
        /// <summary>
        /// A null standard counts as having none. LIMIT 1 stops at the first match, and rows are
        /// counted regardless of DeletedUtc.
        /// </summary>
        public bool HasRegistrationsOfStandard(AnimalStandard standard)
        {
            if (standard == null)
            {
                return false;
            }

            var cmd = db.GetSqlStringCommand("SELECT 1 FROM Registration r INNER JOIN Unit u ON r.UnitId = u.UnitId WHERE u.AnimalStandardId = " + db.BuildParameterName("AnimalStandardId") + " LIMIT 1");
            SqlParameters.AddGuidParameter(db, cmd, db.BuildParameterName("AnimalStandardId"), standard.Id);
            var result = db.ExecuteScalar(cmd);
            if (result == null || result == DBNull.Value)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Writes only the Award column for each entry; on conflict Rank, OtherAward and the
        /// champion flag stay as stored. All entries go through one transaction, and a failure
        /// rolls back the whole batch and rethrows.
        /// </summary>
        public void UpdateRegistrationCompetitionsAward(
            IEnumerable<DefaultRegistrationCompetition> registrationCompetitions)
        {
            var columns = $"RegistrationId, CompetitionId, Award";
            string sql = "INSERT INTO RegistrationCompetitionInput "
                         + " (" + columns + ") VALUES ("
                         + db.BuildParameterName("RegistrationId") + ", "
                         + db.BuildParameterName("CompetitionId") + ", "
                         + db.BuildParameterName("Award") + " ) "
                         + " ON CONFLICT (RegistrationId, CompetitionId)"
                         + " DO UPDATE SET "
                         + " Award = " + db.BuildParameterName("Award");

            using (var conn = db.CreateConnection())
            {
                conn.Open();

                var transaction = conn.BeginTransaction();
                // The command is created from the open connection instead of through db, so it
                // already carries the connection and is then tied to the transaction.
                var cmd = transaction.Connection.CreateCommand();
                cmd.CommandText = sql;
                cmd.Transaction = transaction;

                SqlParameters.AddGuidParameter(db, cmd, db.BuildParameterName("RegistrationId"));
                SqlParameters.AddGuidParameter(db, cmd, db.BuildParameterName("CompetitionId"));
                db.AddInParameter(cmd, db.BuildParameterName("Award"), System.Data.DbType.Int64);

                try
                {
                    foreach (var rc in registrationCompetitions)
                    {
                        SqlParameters.SetGuidParameterValue(db, cmd, db.BuildParameterName("CompetitionId"),
                            rc.Competition.Id);
                        SqlParameters.SetGuidParameterValue(db, cmd, db.BuildParameterName("RegistrationId"),
                            rc.Registration.Id);

                        // The enum is written as its byte value; a null award stores NULL.
                        if (rc.Award.HasValue)
                        {
                            db.SetParameterValue(cmd, db.BuildParameterName("Award"), (Byte) rc.Award.Value);
                        }
                        else
                        {
                            db.SetParameterValue(cmd, db.BuildParameterName("Award"), DBNull.Value);
                        }
                        cmd.ExecuteNonQuery();
                    }

                    // Committed only after every entry has executed without error.
                    transaction.Commit();
                }
                catch
                {
                    transaction.Rollback();
                    throw;
                }
            }
        }
    }
}
