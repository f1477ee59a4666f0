/*
 * Execute raises ActionExecuting with a fresh CancelEventArgs and raises ActionExecuted only if no
 * handler set Cancel. ActivateWorkItemAction puts its activation into the OnActionExecuting
 * override, between those two events. Its CanExecute reports whether the work item is inactive,
 * and it raises CanExecuteChanged whenever the item is activated or deactivated.
 */
using System;
using System.ComponentModel;


namespace Wellatix.Klex.Client
{
    public abstract class ActionBase : IAction
    {
        public event CancelEventHandler ActionExecuting;
        public event EventHandler ActionExecuted;
        public event EventHandler CanExecuteChanged;

        /// <summary>
        /// Any ActionExecuting handler can set Cancel to true, and then ActionExecuted is not
        /// raised. The data argument goes only to OnActionExecuted, which ignores it in this base
        /// class.
        /// </summary>
        public virtual void Execute(object data)
        {
            var cancellationEventArgs = new CancelEventArgs();
            OnActionExecuting(cancellationEventArgs);
            if (!cancellationEventArgs.Cancel)
            {
                OnActionExecuted(data);
            }
        }

        protected virtual void OnActionExecuting(CancelEventArgs e)
        {
            if (ActionExecuting != null)
                ActionExecuting(this, e);
        }

        protected virtual void OnCanExecuteChanged()
        {
            if (CanExecuteChanged != null)
                CanExecuteChanged(this, EventArgs.Empty);
        }


        protected virtual void OnActionExecuted(object data)
        {
            if (ActionExecuted != null)
                ActionExecuted(this, EventArgs.Empty);

        }

        public virtual bool CanExecute(object data)
        {
            return true;
        }
    }

    public class ActivateWorkItemAction : ActionBase
    {
        private readonly WorkItem workItem;

        public ActivateWorkItemAction(WorkItem workItem)
        {
            this.workItem = workItem;
            workItem.Activated += workItem_ActiveStatusChanged;
            workItem.Deactivated += workItem_ActiveStatusChanged;
        }


        void workItem_ActiveStatusChanged(object sender, EventArgs e)
        {
            OnCanExecuteChanged();
        }


        /// <summary>
        /// The base call comes first so subscribers get the chance to cancel. Activation then
        /// happens only if none did, and before ActionExecuted is raised.
        /// </summary>
        protected override void OnActionExecuting(CancelEventArgs e)
        {
            base.OnActionExecuting(e);
            if (!e.Cancel)
            {
                workItem.Activate();
            }
        }

        /// <summary>
        /// Returns true only while the work item is inactive. The handlers wired in the constructor
        /// raise CanExecuteChanged when that status flips.
        /// </summary>
        public override bool CanExecute(object data)
        {
            return !workItem.IsActive;
        }
    }

}
