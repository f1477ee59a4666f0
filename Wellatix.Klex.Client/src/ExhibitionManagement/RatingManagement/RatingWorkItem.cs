/*
 * Lets the user enter ratings box by box. Activation loads the exhibition's numbered boxes in
 * order, builds the rating entry view and shows the first box. Navigation handlers move through
 * the ordered list by index or jump by box number, and JumpToBox keeps the move flags in line with
 * the position. Saving writes the box and puts a history line at the top; leaving saves the
 * current box if it is valid.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using Wellatix.Klex.Client.ExhibitionManagement.BoxManagement;
using Wellatix.Klex.Common;
using Wellatix.Klex.DataAccess;
using Wellatix.Klex.Entities;

namespace Wellatix.Klex.Client.ExhibitionManagement.RatingManagement
{
	internal class RatingWorkItem : ExhibitionChildWorkItem
	{
		/// <summary>
		/// Created once in the constructor and handed to each new view, so history entries survive
		/// reactivation.
		/// </summary>
		private readonly ObservableCollection<RatingHistoryItem> ratingHistory;
		private IRatingEntryView ratingEntryView;
		private IBoxOrientedRatingView boxOrientedRatingView;
		private List<Box> boxes;
		private IRegistrationAccess registrationAccess;
		private IBoxAccess boxAccess;

		public RatingWorkItem()
		{
			ratingHistory = new ObservableCollection<RatingHistoryItem>();
		}

		public override object ImageData => ExhibitionWorkItem.ExhibitionShell.RatingEntryImageData;

		public override string Caption => Translator.Instance.Captions["captureRating"];

		protected override async Task OnActivated()
		{
			await base.OnActivated();
			registrationAccess = ExhibitionWorkItem.DataAccessFactory.GetRegistrationAccess();
			boxAccess = ExhibitionWorkItem.DataAccessFactory.GetBoxAccess();
			var registrations = new List<Registration>();
			registrationAccess.FillRegistrationsByExhibition(registrations, ExhibitionWorkItem.Exhibition);
			// Boxes without a number are left out, and equal numbers are ordered by Id. For
			// example, two boxes numbered 12 with ids 5 and 3 come as 3, then 5.
			boxes = registrations.SelectMany(r => r.Boxes).Where(b => b.Number.HasValue)
				.OrderBy(b => b.Number)
				.ThenBy(b => b.Id)
				.ToList();
			ratingEntryView = KlexClient.ViewFactory.GetExhibitionViewFactory().GetRatingEntryView();
			ratingEntryView.ExhibitionName = ExhibitionWorkItem.Exhibition.Name;
			ratingEntryView.SetRatingHistoryItems(ratingHistory);
			boxOrientedRatingView = ratingEntryView.BoxOrientedRatingView;
			boxOrientedRatingView.SaveClicked += View_SaveClicked;
			boxOrientedRatingView.NextBoxClicked += View_NextBoxClicked;
			boxOrientedRatingView.PreviousBoxClicked += View_PreviousBoxClicked;
			boxOrientedRatingView.JumpToBox += View_JumpToBox;
			if (boxes.Any())
			{
				JumpToBox(boxes.First());
			}
			ExhibitionWorkItem.ExhibitionShell.ShowInContentArea(ratingEntryView);
		}

		protected override void OnDeactivating(CancelEventArgs e)
		{
			base.OnDeactivating(e);
			// Box is null when no numbered box was shown; then nothing is saved.
			if (boxOrientedRatingView.Box?.IsValid() ?? false)
			{
				boxAccess.Update(boxOrientedRatingView.Box);
			}
		}

		private void View_JumpToBox(object sender, EventArgs e)
		{
			if (boxOrientedRatingView.BoxNumber.HasValue)
			{
				// SingleOrDefault throws if two boxes share the number, and an unknown number
				// leaves the current box in place.
				var boxWithJumpNumber = boxes.SingleOrDefault(b => b.Number == boxOrientedRatingView.BoxNumber);
				if (boxWithJumpNumber != null)
				{
					JumpToBox(boxWithJumpNumber);
				}
			}
		}

		private void View_NextBoxClicked(object sender, EventArgs e)
		{
			// IndexOf finds the shown box in the ordered list; at the last box, index Count - 1,
			// nothing happens.
			int i = boxes.IndexOf(boxOrientedRatingView.Box);
			if (i != boxes.Count - 1)
			{
				Box nextBox = boxes[i + 1];
				JumpToBox(nextBox);
			}
		}

		private void View_PreviousBoxClicked(object sender, EventArgs e)
		{
			int i = boxes.IndexOf(boxOrientedRatingView.Box);
			if (i != 0)
			{
				Box previousBox = boxes[i - 1];
				JumpToBox(previousBox);
			}
		}

		private void JumpToBox(Box box)
		{
			boxOrientedRatingView.Box = box;
			int boxIndex = boxes.IndexOf(box);
			// With three boxes, index 0 gives CanMoveUp false and CanMoveDown true, and index 2
			// gives the reverse.
			boxOrientedRatingView.CanMoveUp = boxIndex != 0 && boxes.Any();
			boxOrientedRatingView.CanMoveDown = boxIndex != boxes.Count - 1 && boxes.Any();
		}

		private void View_SaveClicked(object sender, EventArgs e)
		{
			boxAccess.Update(boxOrientedRatingView.Box);
			// Newest entries go first, stamped with local time.
			ratingHistory.Insert(0, HistoryItemOf(boxOrientedRatingView.Box, DateTime.Now));
		}

		/// <summary>
		/// An animal without its own color takes the registration node's name only when that node
		/// is at color level; otherwise it gets no color. Gender "f" shows as 0.1 and any other
		/// value as 1.0.
		/// </summary>
		private static RatingHistoryItem HistoryItemOf(Box box, DateTime inputTime)
		{
			return new RatingHistoryItem
			{
				BoxNumber = box.Number,
				FullName = box.Registration.Exhibitor.Individual.FullName,
				InputTime = inputTime,
				UnitName = box.Registration.Unit.Name,
				StandardName = box.Registration.Breed.Standard.Name,
				BreedName = box.Registration.Breed.Name,
				Animals = box.Animals.Select(a => new RatingHistoryAnimal
				{
					ColorName = (a.Color ?? (box.Registration.Node.Level == NodeLevel.Color ? box.Registration.Node : null))?.Name,
					Gender = a.Gender == "f" ? "0.1" : "1.0",
					Judgement = a.Judgement?.Value,
					Status = a.Status
				})
			};
		}

		protected override string HelpTopicId => "770";
	}
}
