using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using CommonServiceLocator;
using GalaSoft.MvvmLight.Messaging;
using GongSolutions.Wpf.DragDrop;
using ScageBusinessLibrary;
using ScageBusinessLibrary.Options;
using SydeNo.Logging;
using SydeNo.ViewModels;
using ViewModels.Messages;

namespace ViewModels.ViewModel.Cards
{
	/// <summary>
	/// Layout.LayoutableItems is the source of truth: one inner list per column. MaximizedCards and
	/// MinimizedCards are rebuilt from it after each change.
	/// </summary>
	public abstract class LayoutContainerViewModel : UndoableDataVm<IScageFile>, ILayoutContainer, IDropTarget
	{
		protected readonly IOptionFile Options;
		
		protected readonly ILayout Layout;
		
		protected abstract void SaveLayout();

		protected int ColumnsNumber { get; set; }

		protected LayoutContainerViewModel(IScageFile scageFile) : base(scageFile)
		{			
			if (!IsInDesignMode)
			{
				Options = ServiceLocator.Current.GetInstance<IOptionFile>();
			}

			// Restoring pads the layout to at least this many columns.
			ColumnsNumber = 3;

			MaximizedCards = new ObservableCollection<ObservableCollection<ILayoutableItem>>();

			MinimizedCards = new ObservableCollection<ILayoutableItem>();

			Layout = new Providers.Options.Layout();
		}

		public ObservableCollection<ObservableCollection<ILayoutableItem>> MaximizedCards { get; }

		public ObservableCollection<ILayoutableItem> MinimizedCards { get; }

		protected void InitializeLayoutWith(IEnumerable<ILayoutableItem> items)
		{
			ServiceLocator.Current.GetInstance<ILoggerService>().Info("Initialize layout");

			//Clear init layout from generator
			Layout.LayoutableItems.Clear();
			
			var itemsList = new List<ILayoutableItem>();
			foreach (var item in items)
			{
				itemsList.Add(item);
			}

			// All given items go into a single first column; RestoreLayout later spreads or pads
			// them.
			Layout.LayoutableItems.Add(itemsList);

			ServiceLocator.Current.GetInstance<ILoggerService>().Info("Layout initialized");
		}

		/// <summary>
		/// Returns the current layout
		/// </summary>
		/// <returns>Current layout</returns>
		public ILayout GetLayout()
		{
			return Layout;
		}

		/// <summary>
		/// Copy parameters from the given layout to the localLayout
		/// </summary>
		/// <param name="layout"></param>
		private void CopyTolocalLayout(ILayout layout)
		{
			// Current cards are collected so that restored entries reuse existing instances
			// instead of the deserialized ones.
			var list = new List<ILayoutableItem>();

			//Clear current layout and copy layoutableItems in a list
			foreach (var cards in Layout.LayoutableItems)
			{
				list.AddRange(cards);
			}	
			
			Layout.LayoutableItems.Clear();

						
			if (layout != null)
			{
				//Fill the cards loaded : if a card is in the layout loaded -> get the card from list(current layout in list), else drop the card of layoutable item		
				foreach (var cards in layout.LayoutableItems)
				{
					var innerList = new List<ILayoutableItem>();
					Layout.LayoutableItems.Add(innerList);

					foreach (var layoutableItem in cards)
					{
						// Saved entries whose type name matches no current card are skipped, so
						// stale saved cards disappear.
						if (list.Count != 0 && !list.All(v => v.TypeName != layoutableItem.TypeName))
						{
							//Find the card in the list by its typeName
							var vmvm = list.Find(v => v.TypeName == layoutableItem.TypeName);
							if (vmvm != null)
							{
								//If card found -> copy properties, add it to its list and remove it from the current list 						
								vmvm.IsMinimized = layoutableItem.IsMinimized;

								innerList.Add(vmvm);

								// Removing the match means a duplicate type name in the saved
								// layout is placed only once.
								list.Remove(vmvm);
							}
						}
					}
				}
			}
			else
			{
				// A null layout yields one empty column, so every current card lands in column 0
				// below.
				Layout.LayoutableItems.Add(new List<ILayoutableItem>());
			}
					
			//If loaded layout empty -> add current layout in the first column
			if (Layout.LayoutableItems.Count == 0)
			{
				Layout.LayoutableItems.Add(new List<ILayoutableItem>());
			}

			// Cards absent from the saved layout are appended to the first column, so no current
			// card is lost.
			foreach (var item in list)
			{
				Layout.LayoutableItems[0].Add(item);
			}
		}
		

		/// <summary>
		/// Restores a layout
		/// </summary>
		public void RestoreLayout(ILayout layout)
		{
			ServiceLocator.Current.GetInstance<ILoggerService>().Info("Restore layout");

			CopyTolocalLayout(layout);
			
			// For example, a saved layout with 1 column gets 2 empty columns added when
			// ColumnsNumber is 3.
			while (Layout.LayoutableItems.Count < ColumnsNumber)
			{
				Layout.LayoutableItems.Add(new List<ILayoutableItem>());
			}

			foreach (var cards in Layout.LayoutableItems)
			{
				// Each column ends with an EmptyViewModel, so every column, even an empty one, has
				// a target item to drop onto.
				cards.Add(new EmptyViewModel());
			}
			
			ServiceLocator.Current.GetInstance<ILoggerService>().Info("Layout restored");

			RefreshCardsLists();
		}

		/// <summary>
		/// Splits the current layout in two collections, maximized and minimized.
		/// </summary>
		private void RefreshCardsLists()
		{
			ServiceLocator.Current.GetInstance<ILoggerService>().Info("Refresh card list");

			//Clear existing cards
			MaximizedCards.Clear();
			MinimizedCards.Clear();

			var list = new List<ILayoutableItem>();

			//Get layout items in a list
			foreach (var itemCollection in Layout.LayoutableItems)
			{
				list.AddRange(itemCollection);
			}

			if (Layout != null)
			{
				//	For maximized cards
				//			1 - Create an observable collection
				//			2 - Get the card from the list by its typeName
				//			3 - Copy parameters from the card put in list
				//			4 - Add the observable Collection to the ColumnsNumber Observable collection
				foreach (var itemCollection in Layout.LayoutableItems)
				{
					var observableCollection = new ObservableCollection<ILayoutableItem>();
					MaximizedCards.Add(observableCollection);

					foreach (var layoutableItem in itemCollection)
					{
						// Items are looked up by type name from the flattened copy, and each match
						// is removed from the list after use.
						var current = list.Find(v => v.TypeName == layoutableItem.TypeName);

						//Copy properties				
						current.IsMinimized = layoutableItem.IsMinimized;

						//Add to the right collection
						if (current.IsMinimized)
						{
							// Minimized cards leave their column and are shown in one shared list,
							// but they stay in Layout at their position.
							MinimizedCards.Add(current);
						}
						else
						{
							observableCollection.Add(current);
						}

						//remove 
						list.Remove(current);
					}
				}
			}

			RaisePropertyChanged(nameof(MaximizedCards));
			RaisePropertyChanged(nameof(MinimizedCards));

			ServiceLocator.Current.GetInstance<ILoggerService>().Info("Card list refreshed");
		}
		#region drag drop

		/// <summary>
		/// Search the list containing the targeted item. Allow to know in which column the targeted item is
		/// </summary>
		/// <param name="target">Target item</param>
		/// <returns>Return the list containing the targeted item</returns>
		private IList<ILayoutableItem> FindListContaining(ILayoutableItem target)
		{
			IList<ILayoutableItem> containingList = null;

			foreach (var item in Layout.LayoutableItems)
			{
				// With no break, the last column containing the item wins.
				if (item.Contains(target))
				{
					containingList = item;
				}
			}

			return containingList;
		}

		/// <inheritdoc />
		public void DragOver(IDropInfo dropInfo)
		{			
			//If it is a EmptyViewModel -> Doesn't do anything
			if (dropInfo.Data is EmptyViewModel)
			{
				return;
			}

			//If no target card -> do nothing
			if (dropInfo.TargetItem == null)
			{
				return;
			}

			//If target card is not an ILayoutableItem -> do nothing
			if (!(dropInfo.TargetItem is ILayoutableItem))
			{
				return;
			}

			//Inserts the card above or below the target card
			dropInfo.DropTargetAdorner = DropTargetAdorners.Insert;

			//To effect the movement
			dropInfo.Effects = DragDropEffects.Move;
		}

		/// <inheritdoc />
		public void Drop(IDropInfo dropInfo)
		{
			//Parameters validation. Stop the method if the check fail
			if (dropInfo.TargetItem == null)
			{
				return;
			}

			// Empty placeholders cannot be dragged, which keeps one at the end of each column.
			if (dropInfo.Data is EmptyViewModel)
			{
				return;
			}

			// Gets the target card
			if (!(dropInfo.TargetItem is ILayoutableItem target))
			{
				return;
			}

			// Gets the card which start the drag and drop
			if (!(dropInfo.Data is ILayoutableItem source))
			{
				return;
			}
			
			//Search the column containing the target card
			var sourceColumn = FindListContaining(target);
			if (sourceColumn == null)
			{
				return;
			}

			//Do nothing if the targeted card drop above or under itself
			if (target == source)
			{
				return;
			}

			//Search for the list containing the card which start the drag and drop
			var oldList = FindListContaining(source);
			if (oldList == null)
			{
				return;
			}

			//Geting the index of the target card in the target column
			var targetIndex = sourceColumn.IndexOf(target);
			if (targetIndex == -1)
			{
				return;
			}

			//On va chercher l'indexe dans la bonne liste, attention source et dest peuvent être identique
			//Example with 3 card in the target column. If it is the case the targetIndex = 3 and cause an exception
			if (targetIndex >= sourceColumn.Count)
			{
				return;
			}

			//Remove the card from its column, we don't need the previous card position
			oldList.Remove(source);

			//Get the index of the target card after removing the  source card. If the target card is in the same column as the source card
			//the targetIndex value have been modify after removing the source card.
			targetIndex = sourceColumn.IndexOf(target);
			// Recomputed after removal. For example, source at 0 and target at 2 gives target at
			// 1, so the source is inserted at index 1, directly above the target.
			if (targetIndex == -1)
			{
				//If the target card is no longer found : put the source card back in its old column.
				oldList.Add(source);
				return;
			}

			//Insert the card at the right index
			sourceColumn.Insert(sourceColumn.IndexOf(target), source);

			// Called directly because Drop mutates Layout without sending the message; this
			// rebuilds the visible lists and saves.
			OnLayoutChanged(null);
		}

		#endregion

		/// <summary>
		/// Refreshes layout card lists and save layout
		/// </summary>
		/// <param name="obj"></param>
		private void OnLayoutChanged(LayoutChangedMessage obj)
		{
			RefreshCardsLists();
			SaveLayout();
		}

		/// <inheritdoc />
		public override void ConnectMessaging()
		{
			base.ConnectMessaging();
			// Registration is keyed to this instance; every card's Minimize or Maximize then
			// triggers a refresh and save.
			ServiceLocator.Current.GetInstance<IMessenger>().Register<LayoutChangedMessage>(this, OnLayoutChanged);
		}

		/// <inheritdoc />
		public void DragEnter(IDropInfo dropInfo)
		{
		}

		/// <inheritdoc />
		public void DragLeave(IDropInfo dropInfo)
		{
		}
	}
}
