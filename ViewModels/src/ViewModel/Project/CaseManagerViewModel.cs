/*
 * Shows the project's cases as two lists, favourites and the rest, and turns user actions on them
 * into changes to the file's case manager. Each command, selection setter and drop changes the
 * manager's case list or current case first. It then calls UpdateCollections, which rebuilds every
 * CaseViewModel wrapper from the manager. CurrentCase and the two Selected properties are derived
 * from the manager's current case. Other views learn of changes through messenger messages:
 * DataChangedMessage after adding, deleting or renaming, CaseChangedMessage after switching the
 * current case, and RefreshMessage after toggling a favourite.
 */
using ViewModels.Messages;
using ViewModels.Shared;
using CommonServiceLocator;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Messaging;
using GongSolutions.Wpf.DragDrop;
using ScageBusinessLibrary;
using ScageBusinessLibrary.Cases;
using ScageBusinessLibrary.Options;
using ScageBusinessLibrary.Print;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using SydeNo.ViewModels;

namespace ViewModels.ViewModel.Project
{
  /// <summary>
  /// Class CaseManagerViewModel.
  /// Implements the <see cref="SydeNo.ViewModels.UndoableDataVm{IScageFile}" />
  /// Implements the <see cref="ViewModels.ViewModel.Project.ICaseManagerViewModel" />
  /// Implements the <see cref="GongSolutions.Wpf.DragDrop.IDropTarget" />
  /// </summary>
  /// <seealso cref="SydeNo.ViewModels.UndoableDataVm{IScageFile}" />
  /// <seealso cref="ViewModels.ViewModel.Project.ICaseManagerViewModel" />
  /// <seealso cref="GongSolutions.Wpf.DragDrop.IDropTarget" />
  public class CaseManagerViewModel : UndoableDataVm<IScageFile>, ICaseManagerViewModel, IDropTarget
  {
    /// <summary>
    /// Gets the new case.
    /// </summary>
    /// <value>The new case.</value>
    public RelayCommand NewCase { get; private set; }
    /// <summary>
    /// Gets the delete.
    /// </summary>
    /// <value>The delete.</value>
    public RelayCommand<IScageCaseViewModel> Delete { get; private set; }

    /// <summary>
    /// Gets the clone.
    /// </summary>
    /// <value>The clone.</value>
    public RelayCommand<IScageCaseViewModel> Clone { get; private set; }

    /// <summary>
    /// Gets the case of change favorite.
    /// </summary>
    /// <value>The case of change favorite.</value>
    public RelayCommand<IScageCaseViewModel> ChangeFavorite { get; private set; }

    /// <summary>
    /// Gets the set current command.
    /// </summary>
    /// <value>The set current command.</value>
    public RelayCommand<IScageCaseViewModel> SetCurrent { get; private set; }


    /// <summary>
    /// Gets the favorite cases.
    /// </summary>
    /// <value>The favorite cases.</value>
    public ObservableCollection<IScageCaseViewModel> FavoriteCases { get; private set; } = new ObservableCollection<IScageCaseViewModel>();

    /// <summary>
    /// Gets the not favorite cases.
    /// </summary>
    /// <value>The not favorite cases.</value>
    public ObservableCollection<IScageCaseViewModel> NotFavoriteCases { get; private set; } = new ObservableCollection<IScageCaseViewModel>();

    /// <summary>
    /// Gets a value indicating whether [show separator].
    /// </summary>
    /// <value><c>true</c> if [show separator]; otherwise, <c>false</c>.</value>
    public bool ShowSeparator => FavoriteCases.Count > 0;

    /// <summary>
    /// Gets the current case.
    /// </summary>
    /// <value>The current case.</value>
    public IScageCaseViewModel CurrentCase { get; private set; }

    /// <inheritdoc />
    public override void SetDatas(IScageFile scageFile)
    {
      base.SetDatas(scageFile);
    }

    /// <summary>
    /// Read through _context on every access rather than cached, so it follows whichever file the
    /// base class currently holds.
    /// </summary>
    private ICaseManager _caseManager => _context.ProjectCaseManager;
    private ScageBusinessLibrary.Options.IProjectInfos _projectInfos => _context.ProjectInfos;

    /// <summary>
    /// Initializes a new instance of the <see cref="CaseManagerViewModel"/> class in design mode only.
    /// </summary>
    public CaseManagerViewModel()
      : base(IsInDesignModeStatic ? ServiceLocator.Current.GetInstance<IScageFile>() : null)
    {
      // Only the designer may use this constructor; calling it at run time throws, and the
      // injection constructor must be used instead.
      if (IsInDesignMode == false)
        throw new Exception("Design constructor only!");

      // Seven sample cases give the designer content for both lists; two of them (Case 2 and Case
      // 5) are favourites. The first case becomes current before the lists are built.
      _caseManager.Cases.Add(new ScageCase(ServiceLocator.Current.GetInstance<IScageProject>(), ServiceLocator.Current.GetInstance<IPrintParameters>()) { IsFavorite = false, Name = "Case 1" });
      _caseManager.Cases.Add(new ScageCase(ServiceLocator.Current.GetInstance<IScageProject>(), ServiceLocator.Current.GetInstance<IPrintParameters>()) { IsFavorite = true, Name = "Case 2" });
      _caseManager.Cases.Add(new ScageCase(ServiceLocator.Current.GetInstance<IScageProject>(), ServiceLocator.Current.GetInstance<IPrintParameters>()) { IsFavorite = false, Name = "Case 3" });
      _caseManager.Cases.Add(new ScageCase(ServiceLocator.Current.GetInstance<IScageProject>(), ServiceLocator.Current.GetInstance<IPrintParameters>()) { IsFavorite = false, Name = "Case 4" });
      _caseManager.Cases.Add(new ScageCase(ServiceLocator.Current.GetInstance<IScageProject>(), ServiceLocator.Current.GetInstance<IPrintParameters>()) { IsFavorite = true, Name = "Case 5" });
      _caseManager.Cases.Add(new ScageCase(ServiceLocator.Current.GetInstance<IScageProject>(), ServiceLocator.Current.GetInstance<IPrintParameters>()) { IsFavorite = false, Name = "Case 6" });
      _caseManager.Cases.Add(new ScageCase(ServiceLocator.Current.GetInstance<IScageProject>(), ServiceLocator.Current.GetInstance<IPrintParameters>()) { IsFavorite = false, Name = "Case 7" });
      _caseManager.CurrentCase = _caseManager.Cases[0];
      InitRelayCommands();
      UpdateCollections();
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="CaseManagerViewModel" /> class.
    /// </summary>
    /// <param name="scageFile">The scage file.</param>
    [Unity.InjectionConstructor]
    public CaseManagerViewModel(IScageFile scageFile)
    : base(scageFile)
    {
      InitRelayCommands();
      UpdateCollections();
    }

    private void InitRelayCommands()
    {
      NewCase = new RelayCommand(AddNewCase);
      // Delete is disabled while only one case is left, so this command never empties the manager.
      Delete = new RelayCommand<IScageCaseViewModel>(DeleteCase, x => _caseManager.Cases.Count > 1);
      Clone = new RelayCommand<IScageCaseViewModel>(CloneCase);
      SetCurrent = new RelayCommand<IScageCaseViewModel>(SetCurrentCase);
      ChangeFavorite = new RelayCommand<IScageCaseViewModel>(ChangeCaseFavorite);
    }

    /// <summary>
    /// Flips the flag on the model through the wrapper. It then rebuilds so the case appears in
    /// whichever list the manager now reports for it.
    /// </summary>
    private void ChangeCaseFavorite(IScageCaseViewModel obj)
    {
      obj.IsFavorite = !obj.IsFavorite;
      UpdateCollections();
      ServiceLocator.Current.GetInstance<IMessenger>().Send(new RefreshMessage());
    }

    /// <summary>
    /// Gets or sets the selected favorite case.
    /// </summary>
    /// <value>The selected favorite case.</value>
    public IScageCaseViewModel SelectedFavoriteCase
    {
      get
      {
        // Finds the wrapper of the manager's current case among the favourites. It returns null
        // when the current case is in the other list, which lets the non-favourite list show the
        // selection instead.
        foreach (var item in FavoriteCases)
        {
          if (item.Case == _caseManager.CurrentCase)
            return item;
        }
        return null;
      }
      set
      {
        // Selecting an item in the list makes that case current; a null selection is ignored by
        // SetCurrentCase.
        SetCurrentCase(value);
      }
    }

    /// <summary>
    /// Gets or sets the selected not favorite case.
    /// </summary>
    /// <value>The selected not favorite case.</value>
    public IScageCaseViewModel SelectedNotFavoriteCase
    {
      get
      {
        foreach (var item in NotFavoriteCases)
        {
          if (item.Case == _caseManager.CurrentCase)
            return item;
        }
        return null;
      }
      set
      {
        SetCurrentCase(value);
      }
    }

    private void SetCurrentCase(IScageCaseViewModel obj)
    {
      // Ignores a null selection and the AddCase placeholder, whose Case is never set.
      if (obj?.Case == null)
        return;

      // Expects the manager to have a current case; reselecting that case returns early, so no
      // CaseChangedMessage is sent.
      if (_caseManager.CurrentCase.Equals(obj.Case))
        return;

      _caseManager.CurrentCase = obj.Case;
      CurrentCase = obj;
      // The rebuild replaces all wrappers and points CurrentCase at the new wrapper for the same
      // case.
      UpdateCollections();
      ServiceLocator.Current.GetInstance<IMessenger>().Send(new CaseChangedMessage());
    }

    private void CloneCase(IScageCaseViewModel obj)
    {
      // CloneService copies the case into a fresh IScageCase resolved from the service locator.
      // The copy is appended to the end of the manager's list.
      var newCase = CloneService.Clone(obj.Case, () => ServiceLocator.Current.GetInstance<IScageCase>());
      _caseManager.Cases.Add(newCase);
      UpdateCollections();
    }

    private void DeleteCase(IScageCaseViewModel obj)
    {
      // Before the current case is removed, another case becomes current: the first case, or the
      // second if the first is the one being deleted. Example: with A, B and C and A current,
      // deleting A makes B current and then removes A.
      if (obj == CurrentCase && _caseManager.Cases.Count > 1)
      {
        if (_caseManager.Cases[0] == obj.Case)
          _caseManager.CurrentCase = _caseManager.Cases[1];
        else _caseManager.CurrentCase = _caseManager.Cases[0];
      }
      _caseManager.Cases.Remove(obj.Case);
      ServiceLocator.Current.GetInstance<IMessenger>().Send(new DataChangedMessage());
      UpdateCollections();
    }

    private void UpdateCollections()
    {
      // Both lists are cleared and refilled with new CaseViewModel objects, so wrappers created
      // before this call no longer belong to these collections.
      FavoriteCases.Clear();
      foreach (var item in _caseManager.FavoriteCases)
      {
        var newCase = new CaseViewModel(item, _context);
        FavoriteCases.Add(newCase);
        // CurrentCase is reassigned to the new wrapper, which keeps reference checks such as the
        // one in DeleteCase matching.
        if (item == _caseManager.CurrentCase)
          CurrentCase = newCase;
      }
      NotFavoriteCases.Clear();
      foreach (var item in _caseManager.NotFavoriteCases)
      {
        var newCase = new CaseViewModel(item, _context);
        NotFavoriteCases.Add(newCase);
        if (item == _caseManager.CurrentCase)
          CurrentCase = newCase;
      }
      // The AddCase placeholder always ends the non-favourite list, so that list holds one more
      // item than the manager's non-favourite cases.
      NotFavoriteCases.Add(new AddCase(_context));
    }

    /// <inheritdoc />
    public override void Refresh()
    {
      base.Refresh();

      // The collections and derived selections are announced again, then each wrapper refreshes
      // its own bindings, the placeholder included.
      RaisePropertyChanged("FavoriteCases");
      RaisePropertyChanged("NotFavoriteCases");
      RaisePropertyChanged("ShowSeparator");
      RaisePropertyChanged("CurrentCase");
      RaisePropertyChanged("SelectedFavoriteCase");
      RaisePropertyChanged("SelectedNotFavoriteCase");

      foreach (var item in NotFavoriteCases)
      {
        item.Refresh();
      }
      foreach (var item in FavoriteCases)
      {
        item.Refresh();
      }
    }

    /// <inheritdoc />
    public override void Update()
    {
      base.Update();
      // Unlike Refresh, Update rebuilds the lists from the manager.
      UpdateCollections();
    }

    private void AddNewCase()
    {
      var newCase = ServiceLocator.Current.GetInstance<IScageCase>();
      // Named from the localized word for case plus the count after adding: with three cases, the
      // new one gets number 4.
      newCase.Name = $"{SydeNo.Localisation.LocalizationProvider.Get("Case")} {_caseManager.Cases.Count + 1}";
      _caseManager.Cases.Add(newCase);
      ServiceLocator.Current.GetInstance<IMessenger>().Send(new DataChangedMessage());
      UpdateCollections();
    }

    #region DragDrop

    /// <inheritdoc />
    public void DragOver(IDropInfo dropInfo)
    {
      // Only a case wrapper dragged over an item is highlighted as a move; for anything else the
      // effects are left unset.
      if (dropInfo.TargetItem == null)
        return;
      if (!(dropInfo.Data is IScageCaseViewModel))
        return;
      dropInfo.DropTargetAdorner = DropTargetAdorners.Highlight;
      dropInfo.Effects = System.Windows.DragDropEffects.Move;
    }
    /// <inheritdoc />
    public void Drop(IDropInfo dropInfo)
    {
      if (dropInfo.TargetItem == null)
        return;
      IScageCaseViewModel source = dropInfo.Data as IScageCaseViewModel;
      if (source?.Case == null)
        return;
      IScageCaseViewModel target = dropInfo.TargetItem as IScageCaseViewModel;
      if (target == null)
        return;
      // The target's position is taken before the source is removed, so the source lands after a
      // later target and before an earlier one. Example with A, B, C: dropping A on C gives index
      // 2, removal leaves B, C, and insertion gives B, C, A. Dropping C on A gives index 0 and C,
      // A, B. A target whose Case is not in the list gives a negative index, and the drop is
      // ignored.
      int index = _caseManager.Cases.IndexOf(target.Case);
      if (index < 0 || index > _caseManager.Cases.Count)
        return;
      _caseManager.Cases.Remove(source.Case);
      _caseManager.Cases.Insert(index, source.Case);
      UpdateCollections();
    }

    /// <inheritdoc />
    public void DragEnter(IDropInfo dropInfo) { }

    /// <inheritdoc />
    public void DragLeave(IDropInfo dropInfo) { }

    #endregion
  }
}
