/*
 * Reads the tree of breeds, colors and plain nodes of an animal standard and turns the rows into
 * Node objects with their name captions. Every query runs over Union, which gives all three tables
 * one column shape and yields one row per caption, so each loader merges consecutive rows of the
 * same NodeId into one Node. InitNode subscribes Node_ReferenceRequest on each node it builds, so
 * Children, Parent, BoxType and ColorCombinations are fetched through this instance when first
 * requested. Children come from a per-standard DataTable cache, while single nodes and root lists
 * are read from the database on each call.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using Wellatix.Klex.Common;
using Wellatix.Klex.DataAccess;
using Wellatix.Klex.Entities;
using Caption = Wellatix.Klex.Entities.Caption;


namespace Wellatix.Klex.BasicDataAccess.MasterData
{
	class NodeAccess : INodeAccess
	{
		private readonly Microsoft.Practices.EnterpriseLibrary.Data.Database db;

		/// <summary>
		/// Holds every node row of one standard. It is filled on the first child lookup and
		/// replaced only when a parent from a standard other than nodeCacheStandardId is asked for.
		/// </summary>
		private DataTable nodeCache;
		private Guid nodeCacheStandardId;
		private StandardAccess standardAccess;
		private readonly BoxTypeAccess boxTypeAccess;

		protected readonly String nodeIdParameter;
		protected readonly String standardIdParameter;

		/// <summary>
		/// A color's parent is its breed, and its AnimalStandardId comes from that breed. Columns a
		/// table lacks are NULL, and IsBreed/IsColor mark the source table. The caption joins are
		/// LEFT JOINs, so a node without captions still yields one row, with NULL Language and
		/// Text.
		/// </summary>
		private const string Union =
@"SELECT 
b.BreedId as NodeId, ParentNodeId, Sort, AnimalStandardId, Language, BreedName as Text, HasAdditionalBoxes, IsWeighingNeeded, RingSize, Godfather, ImagePath, NULL as ReferenceRating, 1 as IsBreed, 0 as IsColor
FROM Breed b 
LEFT JOIN BreedCaption bc ON b.BreedId = bc.BreedId 
UNION ALL 
SELECT c.ColorId as NodeId, c.BreedId as ParentNodeId, c.Sort, b.AnimalStandardId, cc.Language, cc.ColorName as Text, NULL as HasAdditionalBoxes, NULL as IsWeighingNeeded, NULL as RingSize, NULL as Godfather, NULL as ImagePath, ReferenceRating, 0 as IsBreed, 1 as IsColor
FROM Color c 
INNER JOIN Breed b ON c.BreedId = b.BreedId
LEFT JOIN ColorCaption cc ON c.ColorId = cc.ColorId
UNION ALL 
SELECT 
n.NodeId, ParentNodeId, Sort, AnimalStandardId, Language, NodeName as Text, NULL as HasAdditionalBoxes, NULL as IsWeighingNeeded, NULL as RingSize, NULL as Godfather, NULL as ImagePath, NULL as ReferenceRating, 0 as IsBreed, 0 as IsColor
FROM Node n 
LEFT JOIN NodeCaption nc ON n.NodeId = nc.NodeId";


		internal NodeAccess(Microsoft.Practices.EnterpriseLibrary.Data.Database db)
		{
			this.db = db;
			this.nodeIdParameter = db.BuildParameterName("NodeId");
			this.standardIdParameter = db.BuildParameterName("AnimalStandardId");
			this.boxTypeAccess = new BoxTypeAccess(db);
		}

		/// <summary>
		/// Created on first use. The StandardAccess constructor builds its own NodeAccess, so
		/// building one in this constructor would recurse without end.
		/// </summary>
		private StandardAccess StandardAccess
		{
			get
			{
				if (this.standardAccess == null)
				{
					this.standardAccess = new StandardAccess(this.db);
				}
				return this.standardAccess;
			}
		}

		/// <summary>
		/// Returns null when no row matches. The first row builds the node, and InitNode already
		/// adds that row's caption, so each later row only adds its own caption.
		/// </summary>
		public Node GetNodeById(Guid id)
		{
			SqlQuery query = GetSqlQuery();
			query.Conditions.Add("NodeId = " + this.nodeIdParameter);

			Node node = null;

			using (DbCommand cmd = db.GetSqlStringCommand(query.ToString()))
			{
				SqlParameters.AddGuidParameter(db, cmd, this.nodeIdParameter, id);

				using (IDataReader reader = db.ExecuteReader(cmd))
				{
					bool first = true;
					while (reader.Read())
					{
						if (first)
						{
							AnimalStandard standard = this.StandardAccess.GetStandardById(DataUtil.GetGuid(reader, "AnimalStandardId"));

							node = new Node();
							InitNode(node, reader);

							node.Standard = standard;
							first = false;
						}
						else
						{
							AddCaption(reader, node);
						}
					}
				}
			}
			return node;
		}

		/// <summary>
		/// Fills list with parent's children in Sort order, each with Parent and Standard set.
		/// Example: cached rows A/de, A/en, B/de under parent P give two nodes, A with two captions
		/// and B with one.
		/// </summary>
		public void FillNodesByParentNode(IList<Node> list, Node parent)
		{
			Node node = null;

			// The whole standard is loaded at once, so later calls for other parents of the same
			// standard only search the cached table.
			if (nodeCache == null || parent.Standard.Id != nodeCacheStandardId)
			{
				nodeCacheStandardId = parent.Standard.Id;
				SqlQuery query = this.GetSqlQuery();
				query.Conditions.Add("AnimalStandardId = " + this.standardIdParameter);

				// Rows of one node stay together, which the loop below relies on when it merges
				// caption rows into the previous node; NodeId keeps siblings of equal Sort apart.
				string sql = query.ToString() + " ORDER BY ParentNodeId, Sort, NodeId";

				DataTable table = new DataTable();

				using (DbCommand cmd = this.db.GetSqlStringCommand(sql))
				{
					using (DbConnection conn = db.CreateConnection())
					{

						using (DbDataAdapter adapter = this.db.GetDataAdapter())
						{
							SqlParameters.AddGuidParameter(db, cmd, this.standardIdParameter, parent.Standard.Id);
							adapter.SelectCommand = cmd;
							conn.Open();
							adapter.SelectCommand.Connection = conn;
							adapter.Fill(table);
						}
					}
				}
				table.DefaultView.Sort = "ParentNodeId";
				nodeCache = table;
			}
			DataRowView[] nodes = nodeCache.DefaultView.FindRows(parent.Id);
			// The view is sorted only by ParentNodeId, so siblings are ordered by Sort here. Rows
			// of one node share a Sort value, and the stable ordering keeps the query's NodeId
			// order within it, so its caption rows stay next to each other.
			foreach (DataRowView nodeRow in nodes.OrderBy(dr => dr.Row["Sort"]))
			{
				// The first row always builds a node; a later row with the same NodeId is one more
				// caption of the node just built.
				if (node == null || node.Id != Guid.Parse(nodeRow.Row["NodeId"].ToString()))
				{
					node = new Node();
					InitNode(node, nodeRow.Row);
					node.Parent = parent;
					node.Standard = parent.Standard;
					list.Add(node);
				}
				else
				{
					AddCaption(nodeRow.Row, node);
				}
			}
		}

		/// <summary>
		/// Fills list with the standard's nodes whose ParentNodeId is NULL, in Sort order, merging
		/// caption rows like the other loaders; these nodes get no Parent.
		/// </summary>
		public void FillRootNodesByStandard(IList<Node> list, AnimalStandard standard)
		{
			SqlQuery query = this.GetSqlQuery();
			query.Conditions.Add("AnimalStandardId = " + this.standardIdParameter + " and ParentNodeId is null");

			// NodeId keeps the caption rows of roots with equal Sort together.
			String sql = query.ToString() + " ORDER BY Sort, NodeId";

			using (DbCommand cmd = db.GetSqlStringCommand(sql))
			{
				SqlParameters.AddGuidParameter(db, cmd, this.standardIdParameter, standard.Id);

				using (IDataReader reader = db.ExecuteReader(cmd))
				{
					Node node = null;
					while (reader.Read())
					{
						if (node == null || node.Id != DataUtil.GetGuid(reader, "NodeId"))
						{
							node = new Node();
							InitNode(node, reader);
							node.Standard = standard;
							list.Add(node);
						}
						else
						{
							AddCaption(reader, node);
						}
					}
				}
			}
		}

		/// <summary>
		/// Flags that are NULL for a row's kind, such as HasAdditionalBoxes on a color, become
		/// false, while RingSize and ReferenceRating stay null. The row's caption is added here, so
		/// callers call AddCaption only for the rows that follow.
		/// </summary>
		private void InitNode(Node node, IDataReader reader)
		{
			node.Id = DataUtil.GetGuid(reader, "NodeId");
			node.HasAdditionalBoxes = DataUtil.NullableIntAsNullableBool(reader, "HasAdditionalBoxes").GetValueOrDefault();
			node.IsWeighingNeeded = DataUtil.NullableIntAsNullableBool(reader, "IsWeighingNeeded").GetValueOrDefault();
			node.RingSize = DataUtil.GetValue<double?>(reader, "RingSize");
			node.ReferenceRating = DataUtil.GetValue<double?>(reader, "ReferenceRating");
			node.Sort = DataUtil.LongAsInt(reader, "Sort");
			node.HasImage = !string.IsNullOrWhiteSpace(DataUtil.GetValue<string>(reader, "ImagePath"));
			node.IsBreed = DataUtil.LongAsBool(reader, "IsBreed");
			node.IsColor = DataUtil.LongAsBool(reader, "IsColor");
			node.Godfather = DataUtil.GetValue<string>(reader, "Godfather");

			if (reader.IsDBNull(reader.GetOrdinal("ParentNodeId")))
			{
				node.IsRootNode = true;
			}
			else
			{
				node.IsRootNode = false;
			}

			AddCaption(reader, node);
			node.ReferenceRequest += this.Node_ReferenceRequest;
		}



		/// <summary>
		/// DataRow counterpart of the reader version, used for rows of nodeCache. The casts expect
		/// the long and double column types the provider filled into the table; a NULL column
		/// leaves the property unchanged.
		/// </summary>
		private void InitNode(Node node, DataRow row)
		{
			node.Id = Guid.Parse(row["NodeId"].ToString());
			if (!row.IsNull("HasAdditionalBoxes"))
			{
				node.HasAdditionalBoxes = (long)(row["HasAdditionalBoxes"]) == 1;
			}
			if (!row.IsNull("IsWeighingNeeded"))
			{
				node.IsWeighingNeeded = (long)(row["IsWeighingNeeded"]) == 1;
			}
			if (!row.IsNull("RingSize"))
			{
				node.RingSize = (double)row["RingSize"];
			}
			if (!row.IsNull("ReferenceRating"))
			{
				node.ReferenceRating = (double)row["ReferenceRating"];
			}
			if (!row.IsNull("Godfather"))
			{
				node.Godfather = (string)row["Godfather"];
			}
			node.Sort = (int)(long)row["Sort"];
			// Unlike the reader version, any non-NULL ImagePath counts as an image, even a blank
			// one.
			node.HasImage = !row.IsNull("ImagePath");
			node.IsBreed = (long)(row["IsBreed"]) == 1;
			node.IsColor = (long)(row["IsColor"]) == 1;
			if (row.IsNull("ParentNodeId"))
			{
				node.IsRootNode = true;
			}
			else
			{
				node.IsRootNode = false;
			}

			AddCaption(row, node);
			node.ReferenceRequest += this.Node_ReferenceRequest;
		}

		/// <summary>
		/// Dispatches lazy loads by property name; each branch casts the event arguments to the
		/// kind of reference that property needs.
		/// </summary>
		private void Node_ReferenceRequest(object sender, ReferenceRequestEventArgs e)
		{
			var node = (Node)sender;
			switch (e.PropertyName)
			{
				case "Children":
					var childrenArgs = (CollectionReferenceRequestEventArgs<Node>)e;
					this.FillNodesByParentNode(childrenArgs.ReferenceCollection, node);
					break;
				case "BoxType":
					var boxTypeArgs = (ObjectReferenceRequestEventArgs)e;
					var boxTypeId = this.GetBoxTypeId(node);
					if (boxTypeId.HasValue)
					{
						boxTypeArgs.ReferenceObject = boxTypeAccess.GetBoxTypeById(boxTypeId.Value);
					}
					break;
				// A node with a standard is looked up in that standard's tree, reusing nodes
				// already loaded; without one, the parent is read with GetNodeById.
				case "Parent":
					var parentArgs = (ObjectReferenceRequestEventArgs)e;
					var parentNodeId = this.GetParentNodeId(node);
					if (parentNodeId.HasValue)
					{
						if (node.Standard == null)
						{
							parentArgs.ReferenceObject = this.GetNodeById(parentNodeId.Value);
						}
						else
						{
							parentArgs.ReferenceObject = node.Standard.FindNode(parentNodeId.Value);
						}
					}
					break;
				// Only breeds get color combinations; for other nodes the collection stays empty.
				case "ColorCombinations":
					var collection = (CollectionReferenceRequestEventArgs<ColorCombination>)e;
					if (node.IsBreed)
					{
						FillColorCombinationsByBreedId(collection.ReferenceCollection, node.Id);
					}
					break;
				default:
					throw new ArgumentException("When lazy loading Node properties, the \"" + e.PropertyName + "\" property is not supported.");
			}
		}

		/// <summary>
		/// Rows come sorted by combination and color, so each run of equal ColorCombinationId forms
		/// one combination. Example: rows (C1, red), (C1, white), (C2, black) yield two
		/// combinations, holding red and white, then black.
		/// </summary>
		private void FillColorCombinationsByBreedId(IList<ColorCombination> referenceCollection, Guid breedId)
		{
			const String sqlTemplate = "SELECT DISTINCT ccc.ColorCombinationId, ccc.ColorId FROM ColorCombinationColor ccc" +
										" INNER JOIN ColorCombination cc ON ccc.ColorCombinationId = cc.ColorCombinationId" +
										" WHERE cc.BreedId = {0} ORDER BY ccc.ColorCombinationId, ccc.ColorId";
			var param = db.BuildParameterName("BreedId");
			var sql = string.Format(sqlTemplate, param);

			using (DbCommand cmd = db.GetSqlStringCommand(sql))
			{
				SqlParameters.AddGuidParameter(db, cmd, param, breedId);

				using (IDataReader reader = db.ExecuteReader(cmd))
				{
					ColorCombination combination = null;
					Guid lastCombinationId = Guid.Empty;
					while (reader.Read())
					{
						Guid combinationId = DataUtil.GetGuid(reader, "ColorCombinationId");
						Guid colorId = DataUtil.GetGuid(reader, "ColorId");
						if (lastCombinationId != combinationId)
						{
							lastCombinationId = combinationId; 
							combination = new ColorCombination();
							referenceCollection.Add(combination);
						}
						combination.ColorIds.Add(colorId);
					}
				}
			}
		}

		/// <summary>
		/// ExecuteScalar returns null when no breed has this id, as for a color or plain node, and
		/// DBNull when the breed has no box type; both give null here.
		/// </summary>
		private Guid? GetBoxTypeId(Node node)
		{
			string sql = "SELECT BoxTypeId FROM Breed WHERE BreedId = " + this.nodeIdParameter;
			using (DbCommand cmd = db.GetSqlStringCommand(sql))
			{
				SqlParameters.AddGuidParameter(db, cmd, this.nodeIdParameter, node.Id);
				var boxTypeIdValue = db.ExecuteScalar(cmd);
				if (boxTypeIdValue != DBNull.Value && boxTypeIdValue != null)
				{
					return Guid.Parse((String)boxTypeIdValue);
				}
			}
			return null;
		}

		/// <summary>
		/// Searches Union, so breeds, colors and plain nodes are all found; a root's NULL
		/// ParentNodeId gives null.
		/// </summary>
		private Guid? GetParentNodeId(Node node)
		{
			string sql = "SELECT ParentNodeId FROM (" + Union + ") x WHERE NodeId = " + this.nodeIdParameter;
			using (DbCommand cmd = db.GetSqlStringCommand(sql))
			{
				SqlParameters.AddGuidParameter(db, cmd, this.nodeIdParameter, node.Id);
				var parentNodeIdValue = db.ExecuteScalar(cmd);
				if (parentNodeIdValue != DBNull.Value)
				{
					return Guid.Parse((String)parentNodeIdValue);
				}
			}
			return null;
		}


		/// <summary>
		/// Wraps Union as the derived table x, so callers can add conditions on NodeId or
		/// AnimalStandardId whichever table a row came from.
		/// </summary>
		private SqlQuery GetSqlQuery()
		{

			SqlQuery query = new SqlQuery();
			query.OutputFields.Add("NodeId");
			query.OutputFields.Add("ParentNodeId");
			query.OutputFields.Add("Sort");
			query.OutputFields.Add("AnimalStandardId");
			query.OutputFields.Add("Language");
			query.OutputFields.Add("Text");
			query.OutputFields.Add("HasAdditionalBoxes");
			query.OutputFields.Add("IsWeighingNeeded");
			query.OutputFields.Add("RingSize");
			query.OutputFields.Add("Godfather");
			query.OutputFields.Add("ImagePath");
			query.OutputFields.Add("ReferenceRating");
			query.OutputFields.Add("IsBreed");
			query.OutputFields.Add("IsColor");
			query.From = '(' + Union + ") x";
			return query;
		}

		/// <summary>
		/// Adds the row's caption unless the name is null or blank; the language may be null.
		/// </summary>
		private static void AddCaption(IDataReader reader, Node node)
		{
			String language = DataUtil.GetValue<String>(reader, "Language");
			String name = DataUtil.GetValue<String>(reader, "Text");
			if (!String.IsNullOrWhiteSpace(name))
			{
				node.NameCaptions.Add(new Caption(language, name));
			}
		}

		private static void AddCaption(DataRow row, Node node)
		{
			if (row.IsNull("Language") || row.IsNull("Text"))
			{
				return;
			}

			String language = row["Language"].ToString();
			String name = row["Text"].ToString();
			if (!String.IsNullOrWhiteSpace(name))
			{
				node.NameCaptions.Add(new Caption(language, name));
			}
		}
	}
}
