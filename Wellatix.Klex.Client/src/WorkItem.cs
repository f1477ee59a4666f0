using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using Wellatix.Klex.Common;

namespace Wellatix.Klex.Client
{
    /// <summary>
    /// A node of the client's work-item tree. Activating one deactivates its active sibling
    /// first; a sibling that cancels its deactivation stays active and the activation is dropped.
    /// An inactive parent below the root is activated with it, after it is marked active.
    /// </summary>
    public abstract class WorkItem
    {
        public event EventHandler Activated;
        public event EventHandler Deactivated;

        public WorkItem Parent { get; private set; }

        public IList<WorkItem> Children { get; } = new List<WorkItem>();

        public bool IsActive { get; private set; }

        public virtual string CaptionKey => null;

        public virtual string Caption => Translator.Instance.Captions[CaptionKey];

        public virtual object ImageData => null;

        protected virtual string HelpTopicId => null;

        /// <summary>
        /// The help topic of the innermost active work item that has one.
        /// </summary>
        public string ActiveHelpTopicId => Children.FirstOrDefault(c => c.IsActive)?.ActiveHelpTopicId ?? HelpTopicId;

        public virtual void Init(WorkItem parent)
        {
            Parent = parent;
            parent.Children.Add(this);
        }

        /// <summary>
        /// An active work item is shown again.
        /// </summary>
        public async Task Activate()
        {
            var activeSibling = Parent?.Children.FirstOrDefault(c => c != this && c.IsActive);
            if (activeSibling != null && !activeSibling.Deactivate())
            {
                return;
            }

            IsActive = true;
            // A sub-item opened from another screen: its parent takes over from that screen.
            if (Parent?.Parent != null && !Parent.IsActive)
            {
                await Parent.Activate();
                if (!Parent.IsActive)
                {
                    IsActive = false;
                    return;
                }
            }

            await OnActivated();
            Activated?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Deactivates the active children first. False when this or a child cancels.
        /// </summary>
        public bool Deactivate()
        {
            if (!IsActive)
            {
                return true;
            }

            if (!Children.All(c => c.Deactivate()))
            {
                return false;
            }

            var e = new CancelEventArgs();
            OnDeactivating(e);
            if (e.Cancel)
            {
                return false;
            }

            IsActive = false;
            OnDeactivated();
            Deactivated?.Invoke(this, EventArgs.Empty);
            return true;
        }

        protected virtual Task OnActivated()
        {
            return Task.CompletedTask;
        }

        protected virtual void OnDeactivating(CancelEventArgs e)
        {
        }

        protected virtual void OnDeactivated()
        {
        }
    }
}
