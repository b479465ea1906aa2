/*
 * Runs a pair-matching minigame in which each configured descriptor holds two symbols, their
 * selectors and optional conceal objects, and the player finishes a pair by clicking one symbol
 * and then its partner. StartNewMinigameGame builds the runtime FinalFightCurrentDescriptors list
 * from the descriptors that pass validation, and every other method reads and changes only that
 * list, so it has to run first; Start calls it. SymbolClick handles selection, matching and the
 * fade-out of matched pairs, while the mouse-enter and mouse-leave methods fade the conceal
 * objects. Two optional coroutines run until MinigameEnded: one periodically moves every pair to a
 * randomly chosen entry's stored coordinates, and the other brings finished pairs back a few at a
 * time. EndingCondition reports true once no runtime pair is left unfinished.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Linq;



	/// <summary>
	/// Inspector-authored setup for one matchable pair. The code here only reads it, and runtime
	/// progress for the pair is kept separately in FinalFightCurrentDescriptor.
	/// </summary>
	[Serializable]
	public class FinalFightDescriptor
	{
		/// <summary>
		/// Must be non-empty for HasNeccessaryDescriptorFields to accept the descriptor; it is not
		/// otherwise read here.
		/// </summary>
		public string itemID = string.Empty;

		/// <summary>
		/// Validation requires both symbol objects and both selectors, but the conceal objects may
		/// be null, and every use of a conceal object is guarded by a null check.
		/// </summary>
		public PlaneObjectVisual symbolObjectPair1 = null;
		public PlaneObjectVisual symbolSelectorPair1 = null;
		public PlaneObjectVisual concealObjectPair1 = null;

        public PlaneObjectVisual symbolObjectPair2 = null;
        public PlaneObjectVisual symbolSelectorPair2 = null;
        public PlaneObjectVisual concealObjectPair2 = null;


        /// <summary>
        /// Fixed slot positions used as shuffle targets: ShuffleSymbols moves some entry's pair-1
        /// objects to these pair1Coords and its pair-2 objects to pair2Coords, and it never
        /// rewrites these values.
        /// </summary>
        public Vector2 pair1Coords = Vector2.zero;
        public Vector2 pair2Coords = Vector2.zero;
    }


	/// <summary>
	/// Per-game progress for one descriptor, rebuilt from scratch by StartNewMinigameGame.
	/// </summary>
	[Serializable]
	public class FinalFightCurrentDescriptor
	{
		public FinalFightDescriptor finalFightDesscriptor = null;

		/// <summary>
		/// Set when both halves have been clicked in turn. RestoreSymbols can clear it again, and
		/// EndingCondition needs it set on every entry.
		/// </summary>
		public bool pairDone = false;

		/// <summary>
		/// Every new selection first cancels all the others, so at most one of these flags across
		/// the whole runtime list is true at any time.
		/// </summary>
		public bool pair1Selected = false;
		public bool pair2Selected = false;
	}

	/// <summary>
	/// Owns the runtime pair list together with all the timing, animation, audio and signal
	/// settings the game uses.
	/// </summary>
	public class FinalFightComponentLogic : BaseMinigameComponentLogic
	{
		/// <summary>
		/// Seconds between shuffles; exactly zero keeps the shuffle coroutine from starting at all.
		/// </summary>
		[SerializeField]
		private float _shuffleTime = 0.0f; // in Seconds

		/// <summary>
		/// Waited after SignalBeforeShuffle is raised and before the objects move, which gives
		/// listeners this much lead time.
		/// </summary>
		[SerializeField]
		private float _shuffleDelay = 0.0f; //In seconds, 0 is no delay

		/// <summary>
		/// Seconds between restore passes; exactly zero means RestoreCoroutine is never started.
		/// </summary>
		[SerializeField]
		private float _restoreSymbolsTime = 0.0f; 

		[SerializeField]
		private List<FinalFightDescriptor> _finalFightPairDescriptors = new List<FinalFightDescriptor>();

		public float ShuffleDelay
		{
			get { return _shuffleDelay; }
			set { _shuffleDelay = value; }
		}

		public string SignalBeforeShuffle
		{
			get { return _signalBeforeShuffle; }
			set { _signalBeforeShuffle = value; }
		}

		public string SignalWhenRestore
		{
			get { return _signalWhenRestore; }
			set { _signalWhenRestore = value; }
		}

		public string SignalWhenShuffle
		{
			get { return _signalWhenShuffle; }
			set { _signalWhenShuffle = value; }
		}


		[SerializeField]
		private AnimationCurve _selectorTurningOnAnim = AnimationCurve.Linear(0.0f, 0.0f, 1.0f, 1.0f); // Animation curve for turning on selectors
		[SerializeField]
		private AnimationCurve _selectorTurningOffAnim = AnimationCurve.Linear(0.0f, 1.0f, 1.0f, 0.0f);// used for turning off selectors and making symbols disappear

		/// <summary>
		/// Read through ButtonControllAnimationDuration and used for every selector, symbol and
		/// conceal fade; it is doubled for the pulse played on a matched selector.
		/// </summary>
		[SerializeField]
		private float _selectorTurningDuration = 0.25f; // in seconds


		public String SymbolSelectAudioItem
		{
			get { return _symbolSelectAudioItem; }
			set { _symbolSelectAudioItem = value; }
		}

		public string SymbolGoneAudioItem
		{
			get { return _symbolGoneAudioItem; }
			set { _symbolGoneAudioItem = value; }
		}

		public string ShuffleAudioItem
		{
			get { return _shuffleAudioItem; }
			set { _shuffleAudioItem = value; }
		}


		// Mixed symbols are swapping their position in this type of animation
		[SerializeField]
		private AnimationCurve _mixingMoveAnimationCurve = AnimationCurve.Linear(0.0f, 0.0f, 1.0f, 1.0f); // It's not using for intensity etc. only as interpolation between start and end pos.
		[SerializeField]
		private float _mixingMoveAnimationDuration = 0.25f; // In seconds

		/// <summary>
		/// Upper limit on how many finished pairs one RestoreSymbols pass brings back; zero or less
		/// restores none and raises no signal.
		/// </summary>
		[SerializeField]
		private int _restoreSymbolsAmount = 1;
		/// <summary>
		/// Sound names passed to AudioManager.PlaySound.
		/// </summary>
		[SerializeField]
		private string _shuffleAudioItem = "MGShuffle";
		[SerializeField]
		private string _symbolGoneAudioItem = "MGSymbolsGone";
		[SerializeField]
		private string _symbolSelectAudioItem = "MGSymbolSelect";


		/// <summary>
		/// Signal names raised through NewEvent: the before-shuffle signal comes ahead of the
		/// delay, the shuffle signal after the move orders, and the restore signal only when at
		/// least one pair came back.
		/// </summary>
		[SerializeField]
		private string _signalWhenShuffle = "mgshuffle";
		[SerializeField]
		private string _signalBeforeShuffle = "mgbeforeShuffle";
		[SerializeField]
		private string _signalWhenRestore = "mgrestore";
        /// <summary>
        /// Replaces a null list, for example after null was assigned, with an empty one, so callers
        /// can iterate without checking for null.
        /// </summary>
        public List<FinalFightDescriptor> FinalFightPairDescriptors
		{
			get 
			{
				if (_finalFightPairDescriptors == null)
				{
					_finalFightPairDescriptors = new List<FinalFightDescriptor> ();
				}

				return _finalFightPairDescriptors;
			}
			set
			{
				_finalFightPairDescriptors = value;
			}
		}

		public int RestoreSymbolsAmount
		{
			get { return _restoreSymbolsAmount;}
			set { _restoreSymbolsAmount = value;}
		}




		public float RestoreSymbolsTime
		{
			get
			{
				return _restoreSymbolsTime;
			}

			set
			{
				_restoreSymbolsTime = value;
			}
		}


		public float ShuffleTime
		{
			get
			{
				return _shuffleTime;

			}
			set
			{
				_shuffleTime = value;
			}
		}

		public AnimationCurve SelectorTurningOnAnim
		{
			get
			{
				return _selectorTurningOnAnim;
			}

			set
			{
				_selectorTurningOnAnim = value;
			}
		}

		public AnimationCurve SelectorTurningOffAnim
		{
			get
			{
				return _selectorTurningOffAnim;
			}

			set
			{
				_selectorTurningOffAnim = value;
			}
		}
			
		/// <summary>
		/// The setter clamps to zero or more, so assigning -1 stores 0; this is the duration of the
		/// selector fades.
		/// </summary>
		public float ButtonControllAnimationDuration
		{
			get
			{
				return _selectorTurningDuration;
			}
			set
			{
				_selectorTurningDuration = Mathf.Max (0.0f, value);
			}
		}


		public AnimationCurve MixingMoveAnimationCurve
		{
			get
			{
				return _mixingMoveAnimationCurve;
			}

			set
			{
				_mixingMoveAnimationCurve = value;
			}
		}

		/// <summary>
		/// Clamped the same way as ButtonControllAnimationDuration.
		/// </summary>
		public float MixingMoveAnimationDuration
		{
			get
			{
				return _mixingMoveAnimationDuration;
			}
			set
			{
				_mixingMoveAnimationDuration = Mathf.Max (0.0f, value);
			}
		}



        /// <summary>
        /// Runtime list built by StartNewMinigameGame. Only this class can replace it, and the
        /// getter recreates it if it is null.
        /// </summary>
        public List<FinalFightCurrentDescriptor> FinalFightCurrentDescriptors
		{
			get 
			{
				if (_finalFightCurrentDescriptors == null)
				{
					_finalFightCurrentDescriptors = new List<FinalFightCurrentDescriptor> ();
				}

				return _finalFightCurrentDescriptors;
			}

			private set
			{
				_finalFightCurrentDescriptors = value;
			}
		}

		private List<FinalFightCurrentDescriptor> _finalFightCurrentDescriptors;

		/// <summary>
		/// Begins a game as soon as Unity starts the component, after the base setup has run.
		/// </summary>
		public override void Start ()
		{
			base.Start ();

			StartNewMinigameGame ();

		}





		// Have FinalFightDescriptor neccessary vars to work
		bool HasNeccessaryDescriptorFields(FinalFightDescriptor descriptor)
		{
			// Checks run in a fixed order and stop at the first failure, so one warning is logged
			// per bad descriptor. Conceal objects and coordinates are not checked.
			if (descriptor == null)
			{
				Debug.LogWarning ("Checking neccessary field of FinalFightDescriptor , but entire descriptor is null.");
				return false;
			}

			if (string.IsNullOrEmpty(descriptor.itemID))
			{
				Debug.LogWarning ("In FinalFightDescriptor is object with null or empty ID");
				return false;
			}
			if (descriptor.symbolSelectorPair1 == null)
				{
					Debug.LogWarning ("In FinalFightDescriptor is symbolSelectorPair1 is null ");
					return false;
				}
			if (descriptor.symbolSelectorPair2 == null)
				{
					Debug.LogWarning ("In FinalFightDescriptor is symbolSelectorPair2 is null ");
					return false;
				}

			if (descriptor.symbolObjectPair1 == null)
				{
					Debug.LogWarning ("In FinalFightDescriptor is symbolObjectPair1 is null ");
					return false;
				}
			if (descriptor.symbolObjectPair2 == null)
				{
					Debug.LogWarning ("In FinalFightDescriptor is symbolObjectPair2 is null ");
					return false;
				}

			return true;
		}



		/// <summary>
		/// With an empty runtime list, which happens when no descriptor passed validation, the loop
		/// never runs and this returns true at once.
		/// </summary>
		public override bool EndingCondition ()
		{
			foreach(FinalFightCurrentDescriptor item in FinalFightCurrentDescriptors)
			{
				if (!item.pairDone)
				{
					return false;
				}

			}

			return true;
		}








		/// <summary>
		/// Resets progress: clears the runtime list, rebuilds it from the valid descriptors, then
		/// starts whichever timed coroutines have a nonzero interval.
		/// </summary>
		public override void StartNewMinigameGame()
		{
			base.StartNewMinigameGame ();


			// Clearing first drops the previous game's state, so a restart begins with every pair
			// unfinished and unselected.
			FinalFightCurrentDescriptors.Clear ();


			foreach (FinalFightDescriptor item in FinalFightPairDescriptors) 
			{
				// Null entries are skipped here, before validation, so they are dropped without
				// the warning HasNeccessaryDescriptorFields would log.
				if (item == null)
					continue;

				if( ! HasNeccessaryDescriptorFields(item) ) continue;


				FinalFightCurrentDescriptor curDesc = CreateNewCurrentDescriptor (item);

				if (curDesc != null)
				FinalFightCurrentDescriptors.Add (curDesc);


			}



			//If ShuffleTime is not zero then coroutine is starting
			if (ShuffleTime != 0.0f)
			{
				// Only an exact zero skips this; any other value, negative included, starts the
				// loop.
				StartCoroutine (ShuffleCoroutine ());			
			}




			//If RestoreSymbol time is not zero, then coroutine of Restore is running
			if (RestoreSymbolsTime != 0.0f)
			{
				StartCoroutine (RestoreCoroutine ());			
			}


		}





		/// <summary>
		/// Each cycle waits ShuffleTime, raises SignalBeforeShuffle, waits ShuffleDelay, then
		/// shuffles; ShuffleTime 5 and ShuffleDelay 1 give shuffles at about 6 s, 12 s and 18 s.
		/// MinigameEnded is tested only at the top of a cycle, so ShuffleSymbols tests it again and
		/// does nothing if the game ended during the waits.
		/// </summary>
		private IEnumerator ShuffleCoroutine()
		{
			while (!MinigameEnded)
			{
				yield return new WaitForSeconds(ShuffleTime);

				NewEvent (new SignalEvent (this, SignalBeforeShuffle)); //Signal is starting first


				yield return new WaitForSeconds(ShuffleDelay);


				ShuffleSymbols ();

			}
		}

		/// <summary>
		/// Calls RestoreSymbols every RestoreSymbolsTime seconds; RestoreSymbols also tests
		/// MinigameEnded, because the game can end during the wait.
		/// </summary>
		private IEnumerator RestoreCoroutine()
		{
			while (!MinigameEnded)
			{

				yield return new WaitForSeconds(RestoreSymbolsTime);

				RestoreSymbols ();
			}
		}



		/// <summary>
		/// Wraps a descriptor in fresh runtime state with all flags false; returns null only for a
		/// null input.
		/// </summary>
		private FinalFightCurrentDescriptor CreateNewCurrentDescriptor(FinalFightDescriptor item)
		{
			if (item == null) 
			{
				return null;
			}

			FinalFightCurrentDescriptor curDes = new FinalFightCurrentDescriptor ();

			curDes.finalFightDesscriptor = item;

			curDes.pair1Selected = false;
			curDes.pair2Selected = false;
			curDes.pairDone = false;

			return curDes;
		}


		/// <summary>
		/// Matches only the symbol objects' IDs, not selectors or conceal objects, and returns the
		/// first match in list order, testing pair 1 before pair 2 within an entry. When nothing
		/// matches it returns null and leaves whichPair as None.
		/// </summary>
		private FinalFightCurrentDescriptor FindCurrentColumnDescBySymbolObjectID(string id, out WhichPairEnum whichPair)
		{

			whichPair = WhichPairEnum.None;

			foreach (FinalFightCurrentDescriptor curDesc in FinalFightCurrentDescriptors)
			{
				if (curDesc.finalFightDesscriptor == null)
				{
					continue;
				}


				if (curDesc.finalFightDesscriptor.symbolObjectPair1 != null)
				{
					if (curDesc.finalFightDesscriptor.symbolObjectPair1.ArchitectureComponentID.Equals (id))
					{
						whichPair = WhichPairEnum.Pair1;
						return curDesc;
					}

				}
					

				if (curDesc.finalFightDesscriptor.symbolObjectPair2 != null)
				{
					if (curDesc.finalFightDesscriptor.symbolObjectPair2.ArchitectureComponentID.Equals (id))
					{
						whichPair = WhichPairEnum.Pair2;
						return curDesc;
					}

				}
			}

			return null;

		}

		/// <summary>
		/// Tells callers which half of a pair a looked-up symbol belongs to.
		/// </summary>
		private enum WhichPairEnum
		{
			Pair1,
			Pair2,
			None
		}


	





		/// <summary>
		/// Marks the pair done before touching any visual, then fades both symbols with the
		/// turning-off curve, disables their graphic and interaction, and plays the symbol-gone
		/// sound.
		/// </summary>
		private void FadeOutSymbolAndMarkAsDone(FinalFightCurrentDescriptor curDes)
		{
			if (curDes == null)
			{
				return;
			}
			if (curDes.finalFightDesscriptor == null)
			{
				return;
			}


			curDes.pairDone = true;

			PlaneObjectVisual pair1Visual = GeneralCommands.Get_PlaneObjectVisual_FromScene ( curDes.finalFightDesscriptor.symbolObjectPair1.ArchitectureComponentID );
			pair1Visual.ArchitectureComponentLogic.ExecuteLogicOrder ( GeneralCommands.CreateChangeAlphaLogicOrderOverTime(curDes.finalFightDesscriptor.symbolObjectPair1 , ButtonControllAnimationDuration , SelectorTurningOffAnim, false , 0));
			GeneralCommands.SetVisibleAndEnabled(false, pair1Visual , false , false ); // DisableGraphic, disable interaction

            PlaneObjectVisual pair2Visual = GeneralCommands.Get_PlaneObjectVisual_FromScene ( curDes.finalFightDesscriptor.symbolObjectPair2.ArchitectureComponentID );
			pair2Visual.ArchitectureComponentLogic.ExecuteLogicOrder ( GeneralCommands.CreateChangeAlphaLogicOrderOverTime(curDes.finalFightDesscriptor.symbolObjectPair2 , ButtonControllAnimationDuration , SelectorTurningOffAnim,  false , 0));
			GeneralCommands.SetVisibleAndEnabled(false, pair2Visual , false , false ); // DisableGraphic, disable interaction

			AudioManager.PlaySound (SymbolGoneAudioItem);
		}




		/// <summary>
		/// Clears every selection flag. For each flag it clears, it also fades that selector out
		/// and calls ConcealObjectMouseLeave for its symbol, unless the matching exclude argument
		/// is true, in which case only the flag is cleared.
		/// </summary>
		private void CancelAllSelections(bool excludeSel1Anim, bool excludeSel2Anim)
		{

			foreach (FinalFightCurrentDescriptor curDe in FinalFightCurrentDescriptors)
			{
				if (curDe.finalFightDesscriptor == null)
				{
					continue;
				}

				// The flag is cleared before ConcealObjectMouseLeave runs, because that method
				// returns early for a selected half and would otherwise leave the conceal object
				// untouched.
				if (curDe.pair1Selected == true)
				{
					curDe.pair1Selected = false;

					if (! excludeSel1Anim)
					{

						PlaneObjectVisual pair1Visual = GeneralCommands.Get_PlaneObjectVisual_FromScene ( curDe.finalFightDesscriptor.symbolSelectorPair1.ArchitectureComponentID );
						if (pair1Visual != null)
						{
							pair1Visual.ArchitectureComponentLogic.ExecuteLogicOrder ( GeneralCommands.CreateChangeAlphaLogicOrderOverTime( curDe.finalFightDesscriptor.symbolSelectorPair1 , ButtonControllAnimationDuration , SelectorTurningOffAnim));
						}


						// Passes the symbol's ID rather than the conceal object's, because
						// ConcealObjectMouseLeave looks up pairs by symbol object ID.
						ConcealObjectMouseLeave (curDe.finalFightDesscriptor.symbolObjectPair1.ArchitectureComponentID);

					}
				}

				if (curDe.pair2Selected == true)
				{
					curDe.pair2Selected = false;

					if (! excludeSel2Anim)
					{
						PlaneObjectVisual pair2Visual = GeneralCommands.Get_PlaneObjectVisual_FromScene ( curDe.finalFightDesscriptor.symbolSelectorPair2.ArchitectureComponentID );

						if (pair2Visual != null)
						{
							pair2Visual.ArchitectureComponentLogic.ExecuteLogicOrder ( GeneralCommands.CreateChangeAlphaLogicOrderOverTime( curDe.finalFightDesscriptor.symbolSelectorPair2, ButtonControllAnimationDuration, SelectorTurningOffAnim));
						}

						ConcealObjectMouseLeave (curDe.finalFightDesscriptor.symbolObjectPair2.ArchitectureComponentID);
					}
				}
			}
		}

		// Check if symbol is already selected. If not, then select. (Animation of selection is played)
		// Check if exit a pair condition is fulfilled. If selectors is ok. If fulfilled - pair is marked
		public void SymbolClick(string componentID)
		{
			WhichPairEnum hostComponentPair;

			FinalFightCurrentDescriptor curDescriptor = FindCurrentColumnDescBySymbolObjectID ( componentID, out hostComponentPair ); // Find host and set to hostComponentPair

			if (curDescriptor == null)
			{
				return; // Component is not found in array
			}

			if (curDescriptor.pairDone)
			{
				return; // pair was done - condition is fulfilled and is done, no point in check other things
			}

            // Runs before any flag changes, so the conceal object of an unselected half fades out;
            // for a half that is already selected the call returns without effect.
            ConcealObjectMouseEnter(componentID);


            switch(hostComponentPair)
            {
                case WhichPairEnum.Pair1:
                    // The partner is already selected, so this click completes the pair.
                    // FadeOutSymbolAndMarkAsDone must run before CancelAllSelections: pairDone is
                    // then already true, so the ConcealObjectMouseLeave call inside
                    // CancelAllSelections returns early and leaves the conceal objects faded out.
                    if(curDescriptor.pair2Selected)
                    {
                        FadeOutSymbolAndMarkAsDone(curDescriptor);
                        CancelAllSelections(true, false);

                        PlaneObjectVisual pair1Visual = GeneralCommands.Get_PlaneObjectVisual_FromScene(curDescriptor.finalFightDesscriptor.symbolSelectorPair1.ArchitectureComponentID);

                        if (pair1Visual != null)
                        {
                            // Selector pulse: the curve rises from 0 to 1 at its midpoint and
                            // falls back to 0, over twice the normal duration. With the default
                            // 0.25 s it peaks at 0.25 s and ends at 0.5 s.
                            pair1Visual.ArchitectureComponentLogic.ExecuteLogicOrder(GeneralCommands.CreateChangeAlphaLogicOrderOverTime(curDescriptor.finalFightDesscriptor.symbolSelectorPair1, ButtonControllAnimationDuration * 2.0f, new AnimationCurve(new Keyframe[] { new Keyframe(0.0f, 0.0f), new Keyframe(0.5f, 1.0f), new Keyframe(1.0f, 0.0f) })));

                        }
                    }
                    else
                    {
                        // No partner is selected, so any earlier selection, in this pair or
                        // another, is dropped before this half is selected.
                        CancelAllSelections(false, false);

                        PlaneObjectVisual pair1Visual = GeneralCommands.Get_PlaneObjectVisual_FromScene(curDescriptor.finalFightDesscriptor.symbolSelectorPair1.ArchitectureComponentID);

                        if (pair1Visual != null)
                        {
                            pair1Visual.ArchitectureComponentLogic.ExecuteLogicOrder(GeneralCommands.CreateChangeAlphaLogicOrderOverTime(curDescriptor.finalFightDesscriptor.symbolSelectorPair1, ButtonControllAnimationDuration, SelectorTurningOnAnim));

                        }

                        AudioManager.PlaySound(SymbolSelectAudioItem);

                        // Set last, after CancelAllSelections, so that call cannot clear it
                        // straight away.
                        curDescriptor.pair1Selected = true;
                    }
                    break;
                case WhichPairEnum.Pair2:

                    // Mirror of the Pair1 case with the halves swapped.
                    if(curDescriptor.pair1Selected)
                    {
                        FadeOutSymbolAndMarkAsDone(curDescriptor);
                        CancelAllSelections(false, true);

                        PlaneObjectVisual pair2Visual = GeneralCommands.Get_PlaneObjectVisual_FromScene(curDescriptor.finalFightDesscriptor.symbolSelectorPair2.ArchitectureComponentID);

                        if (pair2Visual != null)
                        {
                            pair2Visual.ArchitectureComponentLogic.ExecuteLogicOrder(GeneralCommands.CreateChangeAlphaLogicOrderOverTime(curDescriptor.finalFightDesscriptor.symbolSelectorPair2, ButtonControllAnimationDuration * 2.0f, new AnimationCurve(new Keyframe[] { new Keyframe(0.0f, 0.0f), new Keyframe(0.5f, 1.0f), new Keyframe(1.0f, 0.0f) })));

                        }
                    }
                    else
                    {
                        CancelAllSelections(false, false);

                        PlaneObjectVisual pair2Visual = GeneralCommands.Get_PlaneObjectVisual_FromScene(curDescriptor.finalFightDesscriptor.symbolSelectorPair2.ArchitectureComponentID);

                        if (pair2Visual != null)
                        {
                            pair2Visual.ArchitectureComponentLogic.ExecuteLogicOrder(GeneralCommands.CreateChangeAlphaLogicOrderOverTime(curDescriptor.finalFightDesscriptor.symbolSelectorPair2, ButtonControllAnimationDuration, SelectorTurningOnAnim));

                        }

                        AudioManager.PlaySound(SymbolSelectAudioItem);

                        curDescriptor.pair2Selected = true;
                    }

                    break;
            }


            // Reached after every accepted click, plain selections included; clicks on unknown IDs
            // or finished pairs return earlier and skip it.
            CheckForEndgame();
		}




        /// <summary>
        /// Fades out the conceal object over a symbol's half using the turning-off curve. It does
        /// nothing for unknown IDs, finished pairs, missing conceal objects or a half that is
        /// already selected, so a selected half keeps its conceal state until the selection is
        /// cancelled.
        /// </summary>
        public void ConcealObjectMouseEnter(string componentID)
		{
			WhichPairEnum hostComponentPair;

			FinalFightCurrentDescriptor curDescriptor = FindCurrentColumnDescBySymbolObjectID ( componentID, out hostComponentPair );

			if (curDescriptor == null)
			{
				return;
			}

			if (curDescriptor.finalFightDesscriptor == null)
			{
				return;
			}

			if (curDescriptor.pairDone)
			{
				return;
			}

			if (hostComponentPair == WhichPairEnum.Pair1)
			{
				if (curDescriptor.finalFightDesscriptor.concealObjectPair1 == null)
				{
					return;
				}

				if (curDescriptor.pair1Selected)
				{
					return;
				}



				PlaneObjectVisual pair1Visual = GeneralCommands.Get_PlaneObjectVisual_FromScene ( curDescriptor.finalFightDesscriptor.concealObjectPair1.ArchitectureComponentID );
				if (pair1Visual != null)
				{
					pair1Visual.ArchitectureComponentLogic.ExecuteLogicOrder ( GeneralCommands.CreateChangeAlphaLogicOrderOverTime(curDescriptor.finalFightDesscriptor.concealObjectPair1 , ButtonControllAnimationDuration , SelectorTurningOffAnim,  true ));
				}


			}
			else if (hostComponentPair == WhichPairEnum.Pair2)
			{
				if (curDescriptor.finalFightDesscriptor.concealObjectPair2 == null)
				{
					return;
				}

				if (curDescriptor.pair2Selected)
				{
					return;
				}


				PlaneObjectVisual pair2Visual = GeneralCommands.Get_PlaneObjectVisual_FromScene ( curDescriptor.finalFightDesscriptor.concealObjectPair2.ArchitectureComponentID );
				if (pair2Visual != null)
				{
					pair2Visual.ArchitectureComponentLogic.ExecuteLogicOrder ( GeneralCommands.CreateChangeAlphaLogicOrderOverTime(curDescriptor.finalFightDesscriptor.concealObjectPair2 , ButtonControllAnimationDuration , SelectorTurningOffAnim,  true ));
				}


			}


		}


        /// <summary>
        /// Opposite of ConcealObjectMouseEnter: it animates the conceal object with the turning-on
        /// curve under the same early-return rules. CancelAllSelections also calls it after
        /// clearing a flag.
        /// </summary>
        public void ConcealObjectMouseLeave(string componentID)
		{
			WhichPairEnum hostComponentPair;

			FinalFightCurrentDescriptor curDescriptor = FindCurrentColumnDescBySymbolObjectID ( componentID, out hostComponentPair );

			if (curDescriptor == null)
			{
				return;
			}

			if (curDescriptor.finalFightDesscriptor == null)
			{
				return;
			}

			if (curDescriptor.pairDone)
			{
				return;
			}

			if (hostComponentPair == WhichPairEnum.Pair1)
			{
				if (curDescriptor.finalFightDesscriptor.concealObjectPair1 == null)
				{
					return;
				}

				if (curDescriptor.pair1Selected)
				{
					return;
				}

				PlaneObjectVisual pair1Visual = GeneralCommands.Get_PlaneObjectVisual_FromScene ( curDescriptor.finalFightDesscriptor.concealObjectPair1.ArchitectureComponentID );
				if (pair1Visual != null)
				{
					pair1Visual.ArchitectureComponentLogic.ExecuteLogicOrder ( GeneralCommands.CreateChangeAlphaLogicOrderOverTime(curDescriptor.finalFightDesscriptor.concealObjectPair1 , ButtonControllAnimationDuration , SelectorTurningOnAnim,  true ));
				}


			}
			else if (hostComponentPair == WhichPairEnum.Pair2)
			{
				if (curDescriptor.finalFightDesscriptor.concealObjectPair2 == null)
				{
					return;
				}

				if (curDescriptor.pair2Selected)
				{
					return;
				}


				PlaneObjectVisual pair2Visual = GeneralCommands.Get_PlaneObjectVisual_FromScene ( curDescriptor.finalFightDesscriptor.concealObjectPair2.ArchitectureComponentID );
				if (pair2Visual != null)
				{
					pair2Visual.ArchitectureComponentLogic.ExecuteLogicOrder ( GeneralCommands.CreateChangeAlphaLogicOrderOverTime(curDescriptor.finalFightDesscriptor.concealObjectPair2 , ButtonControllAnimationDuration , SelectorTurningOnAnim,  true ));
				}
			}
		}








        // Check all symbols. If symbol was disabled - make it enabled and play animation
        private void RestoreSymbols()
		{
			if (MinigameEnded)
			{
				return;
			}


			// Counts the pairs restored in this pass. The limit is checked before each entry, so
			// with an amount of 1 and three finished pairs only the first finished pair in list
			// order returns this pass.
			int restoreCountDown = 0;

			foreach (FinalFightCurrentDescriptor curDes in FinalFightCurrentDescriptors)
			{
				if (curDes.finalFightDesscriptor == null)
				{
					continue;
				}
				if (restoreCountDown >= RestoreSymbolsAmount)
				{
					break;
				}

				if (curDes.pairDone) // enable only disables symbols
				{
					// Cleared first, so the pair counts as unfinished again for EndingCondition
					// and accepts clicks.
					curDes.pairDone = false;

					restoreCountDown++;

					PlaneObjectVisual pair1Visual = GeneralCommands.Get_PlaneObjectVisual_FromScene (curDes.finalFightDesscriptor.symbolObjectPair1.ArchitectureComponentID);
					pair1Visual.ArchitectureComponentLogic.ExecuteLogicOrder ( GeneralCommands.CreateChangeAlphaLogicOrderOverTime( curDes.finalFightDesscriptor.symbolObjectPair1 , ButtonControllAnimationDuration , SelectorTurningOnAnim , false ));
					// Same call as in FadeOutSymbolAndMarkAsDone except for the last argument,
					// which is true here and false there.
					GeneralCommands.SetVisibleAndEnabled (false, pair1Visual , false , true );


					PlaneObjectVisual pair2Visual = GeneralCommands.Get_PlaneObjectVisual_FromScene (curDes.finalFightDesscriptor.symbolObjectPair2.ArchitectureComponentID);
					pair2Visual.ArchitectureComponentLogic.ExecuteLogicOrder ( GeneralCommands.CreateChangeAlphaLogicOrderOverTime( curDes.finalFightDesscriptor.symbolObjectPair2 , ButtonControllAnimationDuration , SelectorTurningOnAnim , false ));
					GeneralCommands.SetVisibleAndEnabled (false, pair2Visual , false , true );



						// Conceal objects get the turning-on curve, as in ConcealObjectMouseLeave,
						// so they return along with the symbols.
						if (curDes.finalFightDesscriptor.concealObjectPair1 != null)
						{
							PlaneObjectVisual concealObj1Visual = GeneralCommands.Get_PlaneObjectVisual_FromScene (curDes.finalFightDesscriptor.concealObjectPair1.ArchitectureComponentID);

							if (concealObj1Visual != null)
							{
								concealObj1Visual.ArchitectureComponentLogic.ExecuteLogicOrder ( GeneralCommands.CreateChangeAlphaLogicOrderOverTime(curDes.finalFightDesscriptor.concealObjectPair1 , ButtonControllAnimationDuration , SelectorTurningOnAnim ));
							}


						}
						if (curDes.finalFightDesscriptor.concealObjectPair2 != null)
						{
							PlaneObjectVisual concealObj2Visual = GeneralCommands.Get_PlaneObjectVisual_FromScene (curDes.finalFightDesscriptor.concealObjectPair2.ArchitectureComponentID);

							if (concealObj2Visual != null)
							{
								concealObj2Visual.ArchitectureComponentLogic.ExecuteLogicOrder ( GeneralCommands.CreateChangeAlphaLogicOrderOverTime(curDes.finalFightDesscriptor.concealObjectPair2 , ButtonControllAnimationDuration , SelectorTurningOnAnim ));
							}
						}

				}
			}

			// Raised only when something came back, so a pass that finds no finished pairs sends
			// no signal.
			if (restoreCountDown > 0)
			{
				NewEvent (new SignalEvent (this,  SignalWhenRestore ));				
			}

		}


		// Shuffle - change selector and symbol coords with animation in their destinations.
		private void ShuffleSymbols()
		{
			if (MinigameEnded)
			{
				return;
			}

			// The index list is sized to the runtime list, and indexes[i] names the entry whose
			// stored coordinates entry i moves to. With three entries and indexes [2,0,1], entry
			// 0's pair-1 objects go to entry 2's pair1Coords.
			List<int> indexes = RandomGenerators.GetRandomListOfNonrepeatingIndexes ( FinalFightCurrentDescriptors.Count, FinalFightCurrentDescriptors.Count);


			// The symbol, selector and conceal object of a half all get the same target, so they
			// stay together, and pair-1 objects only ever go to pair1Coords. Finished pairs are
			// moved as well.
			for (int i = 0; i < FinalFightCurrentDescriptors.Count; i++)
			{
				if (FinalFightCurrentDescriptors [i].finalFightDesscriptor == null)
				{
					continue;
				}


				PlaneObjectVisual pair1Visual = GeneralCommands.Get_PlaneObjectVisual_FromScene(FinalFightCurrentDescriptors[i].finalFightDesscriptor.symbolObjectPair1.ArchitectureComponentID);
				pair1Visual.ArchitectureComponentLogic.ExecuteLogicOrder(GeneralCommands.CreateChangeCoordsLogicOrderOverTime(FinalFightCurrentDescriptors[i].finalFightDesscriptor.symbolObjectPair1, MixingMoveAnimationDuration, MixingMoveAnimationCurve, MixingMoveAnimationCurve, FinalFightCurrentDescriptors[indexes[i]].finalFightDesscriptor.pair1Coords));

				PlaneObjectVisual pair2Visual = GeneralCommands.Get_PlaneObjectVisual_FromScene(FinalFightCurrentDescriptors[i].finalFightDesscriptor.symbolObjectPair2.ArchitectureComponentID);
				pair2Visual.ArchitectureComponentLogic.ExecuteLogicOrder(GeneralCommands.CreateChangeCoordsLogicOrderOverTime(FinalFightCurrentDescriptors[i].finalFightDesscriptor.symbolObjectPair2, MixingMoveAnimationDuration, MixingMoveAnimationCurve, MixingMoveAnimationCurve, FinalFightCurrentDescriptors[indexes[i]].finalFightDesscriptor.pair2Coords));

				PlaneObjectVisual sel1ObjVisual = GeneralCommands.Get_PlaneObjectVisual_FromScene(FinalFightCurrentDescriptors[i].finalFightDesscriptor.symbolSelectorPair1.ArchitectureComponentID);
				sel1ObjVisual.ArchitectureComponentLogic.ExecuteLogicOrder(GeneralCommands.CreateChangeCoordsLogicOrderOverTime(FinalFightCurrentDescriptors[i].finalFightDesscriptor.symbolSelectorPair1, MixingMoveAnimationDuration, MixingMoveAnimationCurve, MixingMoveAnimationCurve, FinalFightCurrentDescriptors[indexes[i]].finalFightDesscriptor.pair1Coords));

				PlaneObjectVisual sel2ObjVisual = GeneralCommands.Get_PlaneObjectVisual_FromScene(FinalFightCurrentDescriptors[i].finalFightDesscriptor.symbolSelectorPair2.ArchitectureComponentID);
				sel2ObjVisual.ArchitectureComponentLogic.ExecuteLogicOrder(GeneralCommands.CreateChangeCoordsLogicOrderOverTime(FinalFightCurrentDescriptors[i].finalFightDesscriptor.symbolSelectorPair2, MixingMoveAnimationDuration, MixingMoveAnimationCurve, MixingMoveAnimationCurve, FinalFightCurrentDescriptors[indexes[i]].finalFightDesscriptor.pair2Coords));


					if (FinalFightCurrentDescriptors[i].finalFightDesscriptor.concealObjectPair1 != null)
					{
						PlaneObjectVisual conceal1Visual = GeneralCommands.Get_PlaneObjectVisual_FromScene(FinalFightCurrentDescriptors[i].finalFightDesscriptor.concealObjectPair1.ArchitectureComponentID);
						conceal1Visual.ArchitectureComponentLogic.ExecuteLogicOrder(GeneralCommands.CreateChangeCoordsLogicOrderOverTime(FinalFightCurrentDescriptors[i].finalFightDesscriptor.concealObjectPair1, MixingMoveAnimationDuration, MixingMoveAnimationCurve, MixingMoveAnimationCurve, FinalFightCurrentDescriptors[indexes[i]].finalFightDesscriptor.pair1Coords));
					}
					if (FinalFightCurrentDescriptors[i].finalFightDesscriptor.concealObjectPair2 != null)
					{
						PlaneObjectVisual conceal2Visual = GeneralCommands.Get_PlaneObjectVisual_FromScene(FinalFightCurrentDescriptors[i].finalFightDesscriptor.concealObjectPair2.ArchitectureComponentID);
						conceal2Visual.ArchitectureComponentLogic.ExecuteLogicOrder(GeneralCommands.CreateChangeCoordsLogicOrderOverTime(FinalFightCurrentDescriptors[i].finalFightDesscriptor.concealObjectPair2, MixingMoveAnimationDuration, MixingMoveAnimationCurve, MixingMoveAnimationCurve, FinalFightCurrentDescriptors[indexes[i]].finalFightDesscriptor.pair2Coords));
					}

			}


			// Raised after all the move orders have been issued, followed by the shuffle sound.
			NewEvent (new SignalEvent (this, SignalWhenShuffle));

			AudioManager.PlaySound (ShuffleAudioItem);
		}
	}
