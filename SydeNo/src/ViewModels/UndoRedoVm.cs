using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Microsoft.Win32;
using MonitoredUndo;

namespace SydeNo.ViewModels
{
    /// <summary>
    /// Base class for all view models who adopt undo/redo semantics.
    /// </summary>
    public abstract class UndoRedoVm : ViewModelBase, ISupportsUndo, IUndoRedo
    {
        private ICommand _handleUndo;
        private ICommand _handleRedo;
        private ICommand _windowLoadedCommand;
        private readonly CommandBindingCollection _commandBindings = new CommandBindingCollection();
        private static readonly ConcurrentDictionary<Type, bool> _classBindingTypes = new ConcurrentDictionary<Type, bool>();

        /// <summary>
        /// <para>The undo root value for this view model. Undo/redo events are created

        /// for all data changes occurring on the same undo root. For instance:
        ///     <code>
        ///         private string _myString;
        /// 
        ///         public string MyString
        ///         {
        ///             get { return _myString; }
        ///             set 
        ///                 {
        ///                 _myString = DefaultChangeFactory.Current.Change( this, value, _myString, "MyString");
        ///             }
        ///         }
        ///     </code>
        /// </para>
        ///     
        /// </summary>
        public object UndoRootValue { get; set; } = 1;

        /// <summary>
        /// InitialiseCommandBindings is virtual and runs inside the base constructor. An override
        /// therefore executes before any derived constructor body has run.
        /// </summary>
        protected UndoRedoVm()
        {
            InitialiseCommandBindings();
        }

        private int _zindex;

        /// <summary>
        /// <para>
        /// Having objects on top of each other in a canvas that can be
        /// pushed forward and back requires a z-index binding on the objects.
        /// This ZIndex property is used by such objects.
        /// </para>
        /// <para>
        /// Used to define the ZIndex for layering functionality.  May be bound
        /// and in that case it will always have to be calculated to be unique.
        /// </para>
        /// </summary>
        public int ZIndex
        {
            get { return _zindex; }
            set
            {
                // Raises PropertyChanged only when the value actually changes.
                Set(ref _zindex, value);
            }
        }

        #region Undo/Redo command and binding related management

        /// <summary>
        /// Update and Refresh are empty hooks for derived view models; this class never calls them.
        /// </summary>
        public virtual void Update()
        {
        }
        public virtual void Refresh()
        {
            
        }
        /// <summary>
        /// For data binding to the undo button on the shell window.  Performs an undo based on the undo root value.
        /// </summary>
        public ICommand HandleUndo
        {
            get
            {
                // Created lazily on first access, so every binding shares one command instance.
                if (_handleUndo == null)
                {
                    // No CanExecute delegate is given, so the command stays enabled. The CanUndo
                    // check inside the action makes an empty undo stack a no-op.
                    _handleUndo = new RelayCommand(()=>test());
                }

                return _handleUndo;
            }
        }

        private void test()
        {
            if (UndoService.Current[UndoRootValue].CanUndo)
                UndoService.Current[UndoRootValue].Undo();
        }

        /// <summary>
        /// For data binding to the redo button on the shell window.  Performs a redo based on the undo root value.
        /// </summary>
        public ICommand HandleRedo
        {
            get
            {
                if (_handleRedo == null)
                {
                    // Unlike HandleUndo, this command reports CanRedo as its CanExecute, so a
                    // bound control can disable itself when nothing can be redone.
                    _handleRedo = new RelayCommand(()=>
                            {
                                UndoService.Current[UndoRootValue].Redo();
                            }, () => UndoService.Current[UndoRootValue].CanRedo);
                }

                return _handleRedo;
            }
        }

        /// <summary>
        /// When the shell window is loaded via MVVM-Light messaging, the window
        /// is hooked to receive a command from the command bindings and delivers 
        /// it to each view model.  For those view models listening, they respond by
        /// calling OnWindowLoaded.
        /// </summary>
        public ICommand WindowLoadedCommand => _windowLoadedCommand ?? (_windowLoadedCommand = new RelayCommand(OnWindowLoaded));

        /// <summary>
        /// <para>
        /// The binding command become necessary when you have a menu or toolbar on the shell
        /// window.  When you use a menu or toolbar, you want to be able to provide alternate
        /// paths to performing certain functions, such as Undo.  The undo button on the toolbar 
        /// uses the HandleUndo command to perform its work whereas the undo eleme in the menu bar
        /// makes use of an undo binding on the main window. 
        /// </para>
        /// <para>
        /// Since the undo command is based on CommandManager.PreviewExectued and CommandManager.PreviewCanExecute,
        /// the canvas renience the undo and redo commands on its PreviewExecuted and PreviewCanExecute methods to
        /// ensure that they get called.
        /// </para>
        /// 
        /// </summary>
        protected virtual void InitialiseCommandBindings()
        {
            // Instance bindings are kept in CommandBindings, where an element can pick them up.
            // The class-level bindings route to the instance passed as sender.
            var undo = new CommandBinding(ApplicationCommands.Undo, UndoExecuted, UndoCanExecute);
            var redo = new CommandBinding(ApplicationCommands.Redo, RedoExecuted, RedoCanExecute);

            // GetType() is the concrete derived type, so bindings are registered for that type,
            // once per type.
            if (_classBindingTypes.TryAdd(GetType(), true))
            {
                CommandManager.RegisterClassCommandBinding(GetType(), new CommandBinding(ApplicationCommands.Undo,
                    (s, e) => (s as UndoRedoVm)?.UndoExecuted(s, e), (s, e) => (s as UndoRedoVm)?.UndoCanExecute(s, e)));
                CommandManager.RegisterClassCommandBinding(GetType(), new CommandBinding(ApplicationCommands.Redo,
                    (s, e) => (s as UndoRedoVm)?.RedoExecuted(s, e), (s, e) => (s as UndoRedoVm)?.RedoCanExecute(s, e)));
            }

            CommandBindings.Add(undo);
            CommandBindings.Add(redo);

        }

        protected virtual void OnWindowLoaded()
        {
            // Handlers attach to the root resolved from UndoRootValue at this moment. Changing
            // UndoRootValue later leaves them on the old root.
            var undoRoot = UndoService.Current[UndoRootValue];

            // Listen for undo-redo stack changes on the object we are attaching the UndoService to.
            // Note that they will also get undo-redo events for other operations on that object.  Since
            // our UndoService UndoRoot value is one, all undoable operations performed from view models 
            // with that undo root value will be sent to us.
            undoRoot.UndoStackChanged += OnUndoStackChanged;
            undoRoot.RedoStackChanged += OnRedoStackChanged;

        }

        /// <summary>
        /// The routed handlers resolve the root at each invocation, so they follow the current
        /// UndoRootValue.
        /// </summary>
        protected void RedoExecuted(object sender, ExecutedRoutedEventArgs e) => UndoService.Current[UndoRootValue].Redo();

        protected void RedoCanExecute(object sender, CanExecuteRoutedEventArgs e) => e.CanExecute = UndoService.Current[UndoRootValue].CanRedo;

        protected void UndoExecuted(object sender, ExecutedRoutedEventArgs e) => UndoService.Current[UndoRootValue].Undo();

        protected void UndoCanExecute(object sender, CanExecuteRoutedEventArgs e) => e.CanExecute = UndoService.Current[UndoRootValue].CanUndo;

        /// <summary>
        /// Both stack events refresh both lists, because an undo or redo moves a change set from
        /// one stack to the other.
        /// </summary>
        private void OnUndoStackChanged(object sender, EventArgs e) => RefreshUndoStackList();

        private void OnRedoStackChanged(object sender, EventArgs e) => RefreshUndoStackList();

        /// <summary>
        /// Update the undo and redo stack lists to show the user what changes they would
        /// have to undo or redo.
        /// </summary>
        protected void RefreshUndoStackList()
        {
            // Tell the undo stack list to update itself
            System.Windows.Data.CollectionViewSource.GetDefaultView(UndoStack).Refresh();
            // Refreshing the default collection views makes lists bound to UndoStack and RedoStack
            // enumerate them again.
            System.Windows.Data.CollectionViewSource.GetDefaultView(RedoStack).Refresh();
        }

        /// <summary>
        /// Implements ISupportsUndo. The change factory uses this value to pick the undo root for
        /// changes recorded on this object.
        /// </summary>
        public object GetUndoRoot() => UndoRootValue;

        /// <summary>
        /// Read through the service on every access, so the result follows the current
        /// UndoRootValue.
        /// </summary>
        public IEnumerable<ChangeSet> UndoStack => UndoService.Current[UndoRootValue].UndoStack;

        public IEnumerable<ChangeSet> RedoStack => UndoService.Current[UndoRootValue].RedoStack;

        /// <summary>
        /// <para>
        /// When using MVVM-Light, messaging occurs less frequently.  Mostly all of the cross object communication
        /// occurs from within the view model itself.  However, there are some cases when broadcasting a request will
        /// yield the desired results.
        /// </para>
        /// 
        /// </summary>
        public virtual void ConnectMessaging()
        {
        }

        public virtual void DisconnectMessaging()
        {
            // Requires the service locator to be configured with an IMessenger. Unregister(this)
            // removes this instance from every message type.
            var messaging = CommonServiceLocator.ServiceLocator.Current.GetInstance<IMessenger>();
            messaging.Unregister(this);
        }

        /// <summary>
        /// CommandBindings and RegisterCommandBindings return the same collection instance.
        /// </summary>
        public CommandBindingCollection CommandBindings => _commandBindings;
        public CommandBindingCollection RegisterCommandBindings => _commandBindings;
        #endregion
    }
}
