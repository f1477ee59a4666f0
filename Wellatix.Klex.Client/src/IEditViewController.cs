/*
 * Contracts for an entity edit view with a save event, and for a controller that announces added
 * entities.
 */
namespace Wellatix.Klex.Client
{
    using Common;
    using System;

    public interface IEditView<T>
	{
		T Entity { get; set; }

		event EventHandler SaveClicked;
	}

	interface IEditViewController
	{
		event EventHandler<DataEventArgs> EntityAdded;
	}
}
