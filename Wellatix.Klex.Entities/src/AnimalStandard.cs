/*
 * Models an animal standard whose units, verbals, age classes and node tree are loaded lazily.
 * Each of these collection properties creates an empty change-tracking collection on first read
 * and raises ReferenceRequest so a subscriber can fill it. It then clears the change record so the
 * loaded items do not count as edits. The boolean level flags decide which node levels exist below
 * the standard, and ChildLevel, GetNodeLevelByNodeDepth and HasNodesAtDepth all derive from them.
 * Node searches walk the top-level Nodes and then their Children depth first.
 */
using System;
using System.Collections.Specialized;
using Wellatix.Klex.Common;
using System.Collections.Generic;
using System.Linq;

namespace Wellatix.Klex.Entities
{
  public class AnimalStandard : EntityWithKey<Guid>, IComparable
  {
    /// <summary>
    /// Raised when a collection property is first read; a handler receives the property name and
    /// the empty collection to fill. With no subscriber the collection stays empty.
    /// </summary>
    public event EventHandler<ReferenceRequestEventArgs> ReferenceRequest;

    public AnimalStandard()
    {
      this.NameCaptions = new List<Caption>();
    }

    public override string ToString()
    {
      return this.Name;
    }

    protected virtual void OnReferenceRequest(ReferenceRequestEventArgs e)
    {
      if (ReferenceRequest != null) ReferenceRequest(this, e);
    }

    /// <summary>
    /// Each stays null until its property is first read; IsPropertyLoaded reports loading by
    /// checking these for null.
    /// </summary>
    private ObservableReferenceCollection<Unit> units;
    private ObservableReferenceCollection<Verbal> verbals;
    private ObservableReferenceCollection<AgeClass> ageClasses;
    private ObservableReferenceCollection<Node> nodes;

	#region Public Properties

	public List<Caption> NameCaptions { get; }

	public bool HasReferenceRating { get; set; }

	public bool HasRingSize { get; set; }

    public double? RatingMin { get; set; }
    public double? RatingMax { get; set; }

    public bool HasBreedSizeLevel { get; set; }

	public bool HasSubGroupLevel { get; set; }

	public bool HasColorLevel { get; set; }

	public bool HasAgeClass { get; set; }

	/// <summary>
	/// Reading this property, as with Nodes and AgeClasses, may trigger a ReferenceRequest the
	/// first time it is read.
	/// </summary>
	public IReferenceCollection<Unit> Units
    {
      get
      {
        if(this.units == null)
        {
          this.units = new ObservableReferenceCollection<Unit>();
          // A new entity has nothing stored to load, so it keeps the empty collection and raises
          // no request.
          if (!this.IsNew)
          {
            CollectionReferenceRequestEventArgs<Unit> e = new CollectionReferenceRequestEventArgs<Unit>("Units", this.units);
            OnReferenceRequest(e);
            // Without this step, every item the handler inserted would be reported by
            // GetAddedEntities as a pending addition.
            this.units.AcceptChanges();
          }
        }
        return this.units;   
      }
    }

    public IReferenceCollection<Verbal> Verbals
    {
      get
      {
        if (this.verbals == null)
        {
          this.verbals = new ObservableReferenceCollection<Verbal>();
          // The handler is attached before loading, so the items the handler fills in also raise a
          // Verbals property change.
          this.verbals.CollectionChanged += new NotifyCollectionChangedEventHandler(Verbals_CollectionChanged);
          CollectionReferenceRequestEventArgs<Verbal> e = new CollectionReferenceRequestEventArgs<Verbal>("Verbals", this.verbals);
          OnReferenceRequest(e);
          this.verbals.AcceptChanges();
        }
        return this.verbals;
      }
    }

    void Verbals_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
      this.OnPropertyChanged("Verbals");
    }

    public IReferenceCollection<AgeClass> AgeClasses
    {
      get
      {
        if (this.ageClasses == null)
        {
          this.ageClasses = new ObservableReferenceCollection<AgeClass>();
          this.ageClasses.CollectionChanged += new NotifyCollectionChangedEventHandler(AgeClasses_CollectionChanged);

          if (!this.IsNew)
          {
            CollectionReferenceRequestEventArgs<AgeClass> e = new CollectionReferenceRequestEventArgs<AgeClass>("AgeClasses", this.ageClasses);
            OnReferenceRequest(e);
            this.ageClasses.AcceptChanges();
          }
        }
        return this.ageClasses;
      }
    }

    void AgeClasses_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
      this.OnPropertyChanged("AgeClasses");
    }

    public IReferenceCollection<Node> Nodes
    {
      get
      {
        if (this.nodes == null)
        {
          this.nodes = new ObservableReferenceCollection<Node>();
          if (!this.IsNew)
          {
            CollectionReferenceRequestEventArgs<Node> e = new CollectionReferenceRequestEventArgs<Node>("Nodes", this.nodes);
            OnReferenceRequest(e);
            this.nodes.AcceptChanges();
          }
        }
        return this.nodes;
      }
    }

    public int Sort { get; set; }

    public string Name
    {
      get
      {
        // Prefers the caption whose LanguageId equals the current translator language's two-letter
        // code, then falls back to the first caption. With no captions the name is null.
        Caption caption =
          this.NameCaptions?.FirstOrDefault(c => c.LanguageId == Translator.Instance.Language.TwoLetterISOLanguageName) ??
          this.NameCaptions?.FirstOrDefault();

        return caption?.Text;
      }
    }

    /// <summary>
    /// The flags are checked in order BreedSize, SubGroup; if neither is set, Breed is the first
    /// level below the standard.
    /// </summary>
    public NodeLevel ChildLevel
    {
      get
      {
        if (this.HasBreedSizeLevel)
        {
          return NodeLevel.BreedSize;
        }
        else if (this.HasSubGroupLevel)
        {
          return NodeLevel.SubGroup;
        }
        else
        {
          return NodeLevel.Breed;
        }
      }
    }

    /// <summary>
    /// Builds the ordered list of levels present (optional BreedSize, optional SubGroup, always
    /// Breed, optional Color) and indexes it by depth. With HasSubGroupLevel and HasColorLevel set,
    /// the list is SubGroup, Breed, Color, so depth 1 gives Breed.
    /// </summary>
    internal NodeLevel GetNodeLevelByNodeDepth(int depth)
    {
      List<int> levels = new List<int>();

      if (this.HasBreedSizeLevel)
      {
        levels.Add((int)NodeLevel.BreedSize);
      }
      if (this.HasSubGroupLevel)
      {
        levels.Add((int)NodeLevel.SubGroup);
      }

      levels.Add((int)NodeLevel.Breed);

      if (this.HasColorLevel)
      {
        levels.Add((int)NodeLevel.Color);
      }

      // A depth beyond the list length throws ArgumentOutOfRangeException from List indexing.
      return (NodeLevel)levels[depth];
    }

    /// <summary>
    /// Counts only the three optional level flags and compares the count with depth. With BreedSize
    /// and Color set the count is 2, so depth 2 gives true and depth 3 gives false.
    /// </summary>
    public bool HasNodesAtDepth(int depth)
    {
      int numberOfLevels = 0;
      if (this.HasBreedSizeLevel)
      {
        numberOfLevels++;
      }
      if (this.HasSubGroupLevel)
      {
        numberOfLevels++;
      }
      if (this.HasColorLevel)
      {
        numberOfLevels++;
      }
      return numberOfLevels >= depth;
    }

    /// <summary>
    /// Returns a new list each call, in depth-first order over the top-level Nodes. Reading Nodes
    /// may trigger loading.
    /// </summary>
    public IEnumerable<Node> GetNodesOfLevel(NodeLevel level)
    {
      List<Node> nodesOfLevel = new List<Node>();
      foreach (Node node in this.Nodes)
      {
        if (node.Level == level)
        {
          nodesOfLevel.Add(node);
        }
        else
        {
          // The search goes down only below nodes that are not at the requested level, so nodes
          // nested under a match are never collected.
          this.AddNodesOfLevelRecursively(level, node, nodesOfLevel);
        }
      }
      return nodesOfLevel;
    }

    private void AddNodesOfLevelRecursively(NodeLevel level, Node parentNode, List<Node> listToFill)
    {
      foreach (Node node in parentNode.Children)
      {
        if (node.Level == level)
        {
          listToFill.Add(node);
        }
        else
        {
          this.AddNodesOfLevelRecursively(level, node, listToFill);
        }
      }
    }

    public IEnumerable<Node> BreedSizes
    {
      get
      {
        return this.GetNodesOfLevel(NodeLevel.BreedSize);
      }
    }

    public IEnumerable<Node> Breeds
    {
      get
      {
        return this.GetNodesOfLevel(NodeLevel.Breed);
      }
    }

    /// <summary>
    /// Top-level nodes are checked first, so a top-level match wins over a deeper node with the
    /// same id.
    /// </summary>
    public Node FindNode(Guid nodeId)
    {
      foreach (Node node in this.Nodes)
      {
        if (node.Id == nodeId)
        {
          return node;
        }
      }

      // Then each top-level node's subtree is searched in order, and the first hit is returned;
      // with no match the result is null.
      foreach (Node node in this.Nodes)
      {
        Node descendant = node.FindDescendant(nodeId);
        if (descendant != null)
        {
          return descendant;
        }
      }
      return null;
    }

    public string ChildLevelCaption
    {
      get
      {
        switch (this.ChildLevel)
        {
          case NodeLevel.BreedSize: return "breedSizes";
          case NodeLevel.SubGroup: return "subGroups";
          case NodeLevel.Breed: return "breeds";
        }
        return null;
      }
    }

    /// <summary>
    /// Tells the base entity whether a lazily loaded collection has been created yet; any other
    /// property name counts as loaded.
    /// </summary>
    protected override bool IsPropertyLoaded(string propertyName)
    {
      switch (propertyName)
      {
        case "Units":
          return this.units != null;
        case "Verbals":
          return this.verbals != null;
        case "Nodes":
          return this.nodes != null;
      }
      return true;
    }

	#endregion

	#region IComparable Members

	/// <summary>
	/// Standards order by ascending Sort. For example, Sort 2 compared with Sort 5 gives -1.
	/// </summary>
	public int CompareTo(object compareTo)
    {
      if (compareTo is AnimalStandard)
      {
        AnimalStandard compareToAnimalStandard = (AnimalStandard)compareTo;
        if (compareToAnimalStandard.Sort == this.Sort)
        {
          return 0;
        }
        else if (compareToAnimalStandard.Sort > this.Sort)
        {
          return -1;
        }
        else return 1;
      }
      else
      {
        // Any argument that is neither a standard nor a Node throws InvalidCastException here, and
        // a null argument fails when its Standard is read.
        Node node = (Node)compareTo;
        int comparison = this.CompareTo(node.Standard);
        // On equal Sort the standard is ranked after the node, so a standard and the nodes of an
        // equally sorted standard never compare as equal.
        return comparison == 0 ? 1 : comparison;
      }
    }

    #endregion

    /// <summary>
    /// Reading Verbals loads them if needed; a standard with no verbals is rated numerically.
    /// </summary>
    public RatingMode RatingMode
    {
      get
      {
        return this.Verbals.Count == 0 ? RatingMode.Numeric : RatingMode.Verbals;
      }
    }
    
    /// <summary>
    /// Builds a new list each call: Relative comes first when reference rating is enabled, and
    /// Absolute is always included.
    /// </summary>
    public IList<RatingType> PossibleRatingTypes
    {
      get
      {
        List<RatingType> ratingTypes = new List<RatingType>();
        if (this.HasReferenceRating)
        {
          ratingTypes.Add(RatingType.Relative);
        }
        ratingTypes.Add(RatingType.Absolute);
        return ratingTypes;
      }
    }
  }
}
