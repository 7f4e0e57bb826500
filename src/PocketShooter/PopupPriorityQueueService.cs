/*
 * Shows queued popups one at a time, lowest Priority value first. Insert adds an element and, if
 * no run is going, schedules the first show on the next frame. Each shown element hooks a close or
 * dismissal handler, which removes it from the list and shows the next, until the list is empty
 * and the run ends. _isActive and _activeElement are shared across these calls.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

namespace PocketShooter
{
	public class PopupPriorityQueueService : AbstractService, IPopupPriorityQueueService
	{
        public List<QueueElement> PriorityQueue = new List<QueueElement>();

		private bool _isActive = false;
		private QueueElement _activeElement = null;
		private IPopup _celebrationPopup = null;

		public PopupPriorityQueueService ()
		{
		}

		/// <summary>
		/// While a run is active, a new element only joins the list and is picked up when the
		/// current one closes.
		/// </summary>
		public void Insert(QueueElement element){
            PriorityQueue.Add (element);
			if (!_isActive) {
				_isActive = true;
				ServiceLocator.Get<IScheduler>().ScheduleOnNextFrame(ScheduleThings);
			}
		}

		/// <summary>
		/// MinBy picks the smallest Priority, so an element with priority 1 shows before one with
		/// priority 5.
		/// </summary>
		public QueueElement GetHighestPriorityElement(){
			return PriorityQueue.MinBy((i)=>{return i.Priority;});
		}

		public bool RemoveElement(QueueElement element){
			return PriorityQueue.Remove (element);
		}

		private void ScheduleThings(){
			ShowElementWithHighestPriority ();
		}

		private void ShowElementWithHighestPriority()
		{
			// An empty list ends the run, so the next Insert schedules a new one.
			if (PriorityQueue.Count == 0) {
				_activeElement = null;
				_isActive = false;
				return;
			}
			_activeElement = GetHighestPriorityElement ();
			// Each branch shows its popup and subscribes a handler that later calls
			// ShowNextElementInQueue.
			if (_activeElement is StorytellingElement) {
				this.ShowStorytelling ();
			} else if (_activeElement is UnlockFeatureCelebrationElement) {
				this.ShowFeatureUnlockCelebration ();
			} else if (_activeElement is TimeLimitedOfferElement) {
				this.ShowTimeLimitedOffer ();
			} else if (_activeElement is UnlockGearCelebrationElement) {
				this.ShowGearUnlockedCelebration ();
			} else if (_activeElement is TournamentReportElement) {
				this.ShowTournamentReport ((_activeElement as TournamentReportElement).PointsChange);
			}

			// A queue killer drops every other pending element after it is shown; the run stays
			// active, so an element inserted while it is up waits until it is dismissed.
			if(_activeElement.IsQueueKiller) {
				// Runs before the clear, so a pending time-limited offer is tracked as not shown.
				CheckTimeLimitedOfferInQueue();
				PriorityQueue.Clear ();
			}
		}

        private void CheckTimeLimitedOfferInQueue()
        {
            // Takes the first TimeLimitedOfferElement in list order, which can be the active
            // element itself, since it is still in the list.
            TimeLimitedOfferElement element = this.GetTimeLimitedOfferElementFromQueue;
            if (element != null)
            {
                TrackingService.TrackGenericEvent(new GenericTrackingParam(GenericTrackedEventType.tlo, "notshown", element.Offer.OfferID, 0, 0));   
            }
        }

        private TimeLimitedOfferElement GetTimeLimitedOfferElementFromQueue
        {
            get
            {
                foreach (var item in this.PriorityQueue)
                {
                    TimeLimitedOfferElement result = item as TimeLimitedOfferElement;
                    if (result != null)
                    {
                        return result;
                    }
                }
                return null;
                
            }
        }

		private void ShowTournamentReport(int pointsChange) {
            // The close and first buttons lead to the same handler, which unhooks both and
            // advances.
            _celebrationPopup = UIPopupController.ShowTournamentReport(pointsChange);
			_celebrationPopup.OnCloseButtonClick += this.HandleClosedUnlockCelebrationPopup;
			_celebrationPopup.OnFirstButtonClick += this.HandleClosedUnlockCelebrationPopup;
		}

		private void ShowFeatureUnlockCelebration(){
			UnlockFeatureCelebrationElement elem = _activeElement as UnlockFeatureCelebrationElement;
			_celebrationPopup = UIPopupController.ShowFeatureUnlockCelebrationPopup (elem.UnlockId);
			_celebrationPopup.OnCloseButtonClick += this.HandleClosedUnlockCelebrationPopup;
			_celebrationPopup.OnFirstButtonClick += this.HandleClosedUnlockCelebrationPopup;

			Audio.PlaySFXForCelebration (elem.UnlockId);
		}

		private void ShowTimeLimitedOffer()
		{
			UICanvasController.ShowElement (UIElement.TimeLimitedOffer, true);
			// Subscribes to dismissals of every canvas element; the handler filters for the offer.
			UICanvasController.Instance.OnElementDismissed += this.HandleTimeLimitedOfferDismissed;
		}

		private void ShowGearUnlockedCelebration(){
			UnlockGearCelebrationElement celebrationElem = _activeElement as UnlockGearCelebrationElement;
			_celebrationPopup = UIPopupController.ShowGearUnlockCelebrationPopup (celebrationElem.BlueprintDefinition);

			_celebrationPopup.OnCloseButtonClick += this.HandleClosedUnlockCelebrationPopup;
            _celebrationPopup.OnFirstButtonClick += this.HandleClosedUnlockCelebrationPopup;
		}

		private void HandleTimeLimitedOfferDismissed(UIElement uiElement)
		{
			// Only the offer's own dismissal advances the queue; it then unhooks itself so later
			// dismissals of other canvas elements do not advance the queue again.
			if (uiElement != UIElement.TimeLimitedOffer) {
				return;
			}
			UICanvasController.Instance.OnElementDismissed -= this.HandleTimeLimitedOfferDismissed;
			ShowNextElementInQueue ();
		}

		private void ShowStorytelling(){
			UICanvasController.ShowElement (UIElement.Storytelling, true);
			UICanvasController.Instance.OnElementDismissed += UIElementHandleDismissed;
		}

		private void UIElementHandleDismissed(UIElement uiElement){
			// Only the storytelling's own dismissal advances the queue.
			if (uiElement != UIElement.Storytelling) {
				return;
			}
			UICanvasController.Instance.OnElementDismissed -= UIElementHandleDismissed;
			ShowNextElementInQueue ();
		}

		private void HandleClosedUnlockCelebrationPopup()
		{
			// Unhooks from this popup before ShowNextElementInQueue can replace _celebrationPopup
			// with the next one.
			_celebrationPopup.OnCloseButtonClick -= this.HandleClosedUnlockCelebrationPopup;
			_celebrationPopup.OnFirstButtonClick -= this.HandleClosedUnlockCelebrationPopup;
			ShowNextElementInQueue ();
		}

		private void ShowNextElementInQueue(){
			// Removal comes first, or ShowElementWithHighestPriority would pick the same element
			// again. After a queue killer the list is already empty, so removal finds nothing and
			// the run ends.
			RemoveElement (_activeElement);
			ShowElementWithHighestPriority();
		}
	}
}
