/*
 * Abstract base for a card that can be minimized or maximized. The Minimize and Maximize commands
 * flip IsMinimized and then broadcast a LayoutChangedMessage through the messenger from the
 * service locator, so a registered layout container can re-split its cards and save the layout.
 * Each command can run only when the card is in the opposite state.
 */
using CommonServiceLocator;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using ScageBusinessLibrary;
using ScageBusinessLibrary.Options;
using SydeNo.ViewModels;
using ViewModels.Messages;

namespace ViewModels.ViewModel.Cards
{
	public abstract class CardViewModel : UndoableDataVm<IScageFile>, ICard, IViewModelBased, ILayoutableItem
	{
		private bool _isMinimized;

		/// <summary>
		/// Reports the runtime class name, and the setter ignores assignments; layout restore
		/// matches cards by this name.
		/// </summary>
		public string TypeName { get => GetType().Name; set { } }

		protected CardViewModel(IScageFile scageFile) : base(scageFile)
		{
			Minimize = new RelayCommand(() =>
				{
					IsMinimized = true;
					ServiceLocator.Current.GetInstance<IMessenger>().Send(new LayoutChangedMessage());
				},
				() => !IsMinimized);

			Maximize = new RelayCommand(() =>
				{
					IsMinimized = false;
					ServiceLocator.Current.GetInstance<IMessenger>().Send(new LayoutChangedMessage());
				},
				() => IsMinimized);
		}

		public bool IsMinimized
		{
			get => _isMinimized;
			set
			{
				if (_isMinimized == value)
				{
					// If value not changed -> stop
					return;
				}

				_isMinimized = value;
				RaisePropertyChanged(nameof(IsMinimized));

				// Refreshing both commands after each change keeps Minimize enabled only while
				// maximized and Maximize enabled only while minimized.
				Minimize?.RaiseCanExecuteChanged();
				Maximize?.RaiseCanExecuteChanged();
			}
		}

		public RelayCommand Minimize { get; }

		public RelayCommand Maximize { get; }
	}
}
