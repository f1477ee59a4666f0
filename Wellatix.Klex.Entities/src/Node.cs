using System;
using System.Collections.Generic;
using System.Linq;
using Wellatix.Klex.Common;

namespace Wellatix.Klex.Entities
{
    /// <summary>
    /// Node of a standard's breed tree: breed size, sub-group, breed or colour. Parent, children
    /// and colour combinations are loaded lazily through ReferenceRequest.
    /// </summary>
    public class Node : EntityWithKey<Guid>, IComparable
    {
        private Node parent;
        private bool isParentLoaded;
        private ObservableReferenceCollection<Node> children;
        private ObservableReferenceCollection<ColorCombination> colorCombinations;
        private BoxType boxType;

        public event EventHandler<ReferenceRequestEventArgs> ReferenceRequest;

        public Node()
        {
            this.NameCaptions = new List<Caption>();
        }

        protected virtual void OnReferenceRequest(ReferenceRequestEventArgs e)
        {
            ReferenceRequest?.Invoke(this, e);
        }

        public List<Caption> NameCaptions { get; }

        public AnimalStandard Standard { get; set; }

        public int Sort { get; set; }

        public bool HasAdditionalBoxes { get; set; }

        public bool IsWeighingNeeded { get; set; }

        public double? RingSize { get; set; }

        public double? ReferenceRating { get; set; }

        public bool HasImage { get; set; }

        public bool IsBreed { get; set; }

        public bool IsColor { get; set; }

        public bool IsRootNode { get; set; }

        public string Godfather { get; set; }

        /// <summary>
        /// A root node has no parent; any other node asks for it once.
        /// </summary>
        public Node Parent
        {
            get
            {
                if (!this.isParentLoaded && !this.IsRootNode)
                {
                    this.isParentLoaded = true;
                    var e = new ObjectReferenceRequestEventArgs("Parent");
                    this.OnReferenceRequest(e);
                    this.parent = (Node)e.ReferenceObject;
                }
                return this.parent;
            }
            set
            {
                this.parent = value;
                this.isParentLoaded = true;
            }
        }

        public IReferenceCollection<Node> Children
        {
            get
            {
                if (this.children == null)
                {
                    this.children = new ObservableReferenceCollection<Node>();
                    this.OnReferenceRequest(new CollectionReferenceRequestEventArgs<Node>("Children", this.children));
                    this.children.AcceptChanges();
                }
                return this.children;
            }
        }

        public IReferenceCollection<ColorCombination> ColorCombinations
        {
            get
            {
                if (this.colorCombinations == null)
                {
                    this.colorCombinations = new ObservableReferenceCollection<ColorCombination>();
                    this.OnReferenceRequest(new CollectionReferenceRequestEventArgs<ColorCombination>("ColorCombinations", this.colorCombinations));
                    this.colorCombinations.AcceptChanges();
                }
                return this.colorCombinations;
            }
        }

        public BoxType BoxType
        {
            get
            {
                if (this.boxType == null)
                {
                    var e = new ObjectReferenceRequestEventArgs("BoxType");
                    this.OnReferenceRequest(e);
                    this.boxType = (BoxType)e.ReferenceObject;
                }
                return this.boxType;
            }
        }

        /// <summary>
        /// The caption in the current UI language, else the first caption, else null.
        /// </summary>
        public string Name
        {
            get { return this.GetName(null); }
        }

        private string GetName(string languageId)
        {
            Caption caption =
                this.NameCaptions.FirstOrDefault(c => c.LanguageId == (languageId ?? Translator.Instance.Language.TwoLetterISOLanguageName)) ??
                this.NameCaptions.FirstOrDefault();

            return caption?.Text;
        }

        /// <summary>
        /// The level follows from the depth in the tree and the levels the standard has.
        /// </summary>
        public NodeLevel Level
        {
            get
            {
                int depth = 0;
                for (Node node = this.Parent; node != null; node = node.Parent)
                {
                    depth++;
                }
                return this.Standard.GetNodeLevelByNodeDepth(depth);
            }
        }

        /// <summary>
        /// The only colour of its breed stands for the breed itself and has no name of its own to
        /// show.
        /// </summary>
        public bool IsDummyColor
        {
            get { return this.Level == NodeLevel.Color && this.Parent != null && this.Parent.Children.Count == 1; }
        }

        /// <summary>
        /// The sort values of the standard and of every node down to this one, zero-padded, so
        /// that ordinal order is tree order.
        /// </summary>
        public string SortPath
        {
            get
            {
                string prefix = this.Parent != null ? this.Parent.SortPath : (this.Standard?.Sort ?? 0).ToString("D6");
                return prefix + "." + this.Sort.ToString("D6");
            }
        }

        /// <summary>
        /// This node or its nearest ancestor on that level, or null.
        /// </summary>
        public Node GetAncestorNodeByLevel(NodeLevel level)
        {
            for (Node node = this; node != null; node = node.Parent)
            {
                if (node.Level == level)
                {
                    return node;
                }
            }
            return null;
        }

        public bool IsDescendantOf(Node node)
        {
            for (Node ancestor = this.Parent; ancestor != null; ancestor = ancestor.Parent)
            {
                if (ancestor.Equals(node))
                {
                    return true;
                }
            }
            return false;
        }

        public Node FindDescendant(Guid nodeId)
        {
            foreach (Node child in this.Children)
            {
                Node found = child.Id == nodeId ? child : child.FindDescendant(nodeId);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        /// <summary>
        /// A colour node gives "breed, separator, colour"; any other node its own name. A null
        /// language stands for the current one.
        /// </summary>
        public static string CombineBreedAndColor(string separator, Node node, string languageId)
        {
            if (node.Level == NodeLevel.Color && node.Parent != null)
            {
                return node.Parent.GetName(languageId) + separator + node.GetName(languageId);
            }
            return node.GetName(languageId);
        }

        /// <summary>
        /// Orders by standard, then by position in the tree. A standard comes after its own nodes.
        /// </summary>
        public int CompareTo(object obj)
        {
            if (obj is AnimalStandard standard)
            {
                return -standard.CompareTo(this);
            }

            var other = (Node)obj;
            int comparison = this.Standard.CompareTo(other.Standard);
            return comparison != 0 ? comparison : string.CompareOrdinal(this.SortPath, other.SortPath);
        }

        public override string ToString()
        {
            return this.Name;
        }
    }
}
