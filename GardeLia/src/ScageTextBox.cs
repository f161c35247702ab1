/*
 * Extends the WPF TextBox with editing conveniences: Undo and Redo go to bindable RelayCommands,
 * the numpad decimal key types the current culture's separator, Return moves focus to the next
 * element, and gaining focus selects all text. Click focus is handled in two steps.
 * OnPreviewMouseDown records in _isFocused whether focus was already inside and otherwise takes
 * focus, and OnMouseUp then keeps the selection made on focus. Gaining focus inside a ListView row
 * also selects that row's data item.
 */
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using ComponentModel = System.ComponentModel;
using GalaSoft.MvvmLight.Command;
using ZoomAndPan;

namespace GardeLia
{
    /// <summary> Custom TextBox that manages ctrl z, numpad decimal separator, and more
    /// </summary>
    public class ScageTextBox : TextBox
    {
        #region CustomProperties

        /// <summary>
        /// Command that performs undo for this box; its CanExecute also decides whether the Undo
        /// binding set up in the constructor is enabled.
        /// </summary>
        public static readonly DependencyProperty HandleUndoProperty = DependencyProperty.Register(
            nameof(HandleUndo),
            typeof(RelayCommand),
            typeof(ScageTextBox)
        );

        [ComponentModel.Category("Custom Properties")]
        public RelayCommand HandleUndo
        {
            get => (RelayCommand) GetValue(HandleUndoProperty);
            set => SetValue(HandleUndoProperty, value);
        }

        public static readonly DependencyProperty HandleRedoProperty = DependencyProperty.Register(
            nameof(HandleRedo),
            typeof(RelayCommand),
            typeof(ScageTextBox)
        );

        [ComponentModel.Category("Custom Properties")]
        public RelayCommand HandleRedo
        {
            get => (RelayCommand) GetValue(HandleRedoProperty);
            set => SetValue(HandleRedoProperty, value);
        }

        /// <summary>
        /// When true, which is the default, OnKeyDown replaces the numpad decimal key with the
        /// current culture's separator.
        /// </summary>
        public static readonly DependencyProperty ReplaceNumPadPointByCurrentDecimalSeparatorProperty = DependencyProperty.Register(
            nameof(ReplaceNumPadPointByCurrentDecimalSeparator),
            typeof(bool),
            typeof(ScageTextBox),
            new PropertyMetadata(true) // default value is checked
        );

        [ComponentModel.Category("Custom Properties")]
        public bool ReplaceNumPadPointByCurrentDecimalSeparator
        {
            get => (bool) GetValue(ReplaceNumPadPointByCurrentDecimalSeparatorProperty);
            set => SetValue(ReplaceNumPadPointByCurrentDecimalSeparatorProperty, value);
        }

        public static readonly DependencyProperty ErrorMessageProperty = DependencyProperty.Register(
            nameof(ErrorMessage),
            typeof(string),
            typeof(ScageTextBox),
            new PropertyMetadata(null) // default value is null value
        );

        public string ErrorMessage
        {
            get => (string) GetValue(ErrorMessageProperty);
            set => SetValue(ErrorMessageProperty, value);
        }

        public static readonly DependencyProperty IsValidProperty = DependencyProperty.Register(
            nameof(IsValid),
            typeof(bool),
            typeof(ScageTextBox),
            new PropertyMetadata(true) // default value is true
        );

        public bool IsValid
        {
            get => (bool) GetValue(IsValidProperty);
            set => SetValue(IsValidProperty, value);
        }

        #endregion

        // used when somebody else parent get focus (otherwise => no automatic text selection..)
        private bool _isFocused;

        public ScageTextBox()
        {
            // Undo is enabled only while this box has focus and, if HandleUndo is set, its
            // CanExecute returns true. With no HandleUndo, focus alone enables it and executing
            // does nothing.
            var undoCommandBinding = new CommandBinding()
            {
                Command = ApplicationCommands.Undo
            };
            undoCommandBinding.CanExecute += (s, e) =>
            {
                var canExecute = this.IsFocused;

                HandleUndo?.CanExecute(null);

                if (HandleUndo != null)
                {
                    canExecute = canExecute && HandleUndo.CanExecute(null);
                }

                e.CanExecute = canExecute;
            };
            undoCommandBinding.Executed += (s, e) =>
            {
                HandleUndo?.Execute(null);
            };
            this.CommandBindings.Add(undoCommandBinding);

            // Redo uses the same rule as undo, checked against HandleRedo instead.
            var redoCommandBinding = new CommandBinding()
            {
                Command = ApplicationCommands.Redo
            };
            redoCommandBinding.CanExecute += (s, e) =>
            {
                var canExecute = this.IsFocused;

                HandleRedo?.CanExecute(null);

                if (HandleRedo != null)
                {
                    canExecute = canExecute && HandleRedo.CanExecute(null);
                }

                e.CanExecute = canExecute;
            };
            redoCommandBinding.Executed += (s, e) =>
            {
                HandleRedo?.Execute(null);
            };
            // If FindParentControl finds an enclosing ListViewItem, and that item finds an
            // enclosing ListView, the ListView's SelectedItem is set to the row's DataContext, so
            // focusing a field selects its row.
            this.GotFocus += (s, e) =>
            {
                var parentListViewItem = this.FindParentControl<ListViewItem>();

                if (parentListViewItem != null)
                {
                    var parentListView = parentListViewItem.FindParentControl<ListView>();

                    if (parentListView != null)
                    {
                        parentListView.SelectedItem = parentListViewItem.DataContext;
                    }
                }
            };
            this.CommandBindings.Add(redoCommandBinding);
        }

        /// <summary>
        /// Selecting everything on focus lets typing replace the whole value; OnMouseUp keeps this
        /// selection when focus came from a click.
        /// </summary>
        protected override void OnGotFocus(RoutedEventArgs e)
        {
            base.OnGotFocus(e);
            this.SelectAll();
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);

            // Only Return is acted on; focus moves to the next element after the key's original
            // source, as Tab would do.
            if (e.Key != Key.Return)
            {
                return;
            }

            // move focus by simulating tab key press
            (e.OriginalSource as FrameworkElement)?.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);

            if (!this.ReplaceNumPadPointByCurrentDecimalSeparator
                || e.Key != Key.Decimal)
            {
                return;
            }

            // addresses .NET 4.0 numpad culture issue
            e.Handled = true;

            // The start index is saved because clearing the selection and replacing Text both move
            // the caret. For example, with a comma separator, text 1234 with the 3 selected (start
            // 2) becomes 124, then 12,4, and the caret is put at 3, just after the separator.
            var selectionIndex = this.SelectionStart;
            this.SelectedText = "";
            this.Text = this.Text.Insert(
                selectionIndex,
                CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);
            this.SelectionStart = selectionIndex + 1;
        }

        protected override void OnMouseUp(MouseButtonEventArgs e)
        {
            // work around the text selection issue upon click
            if (!_isFocused)
            {
                // Focus was taken in OnPreviewMouseDown, so the select-all from OnGotFocus is in
                // place. The caret index and selection length read here are written back after the
                // base handler, so the click does not replace that selection.
                var caretIndex = this.CaretIndex;
                var selectionLength = this.SelectionLength;

                base.OnMouseUp(e);

                this.CaretIndex = caretIndex;
                this.SelectionLength = selectionLength;
            }
            else
            {
                base.OnMouseUp(e);
            }
        }

        protected override void OnPreviewMouseDown(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseDown(e);

            // work around the text selection issue upon click
            if (this.IsKeyboardFocusWithin)
            {
                // Focus was already inside the box, so the click is left to place the caret in the
                // normal way.
                _isFocused = true;
                return;
            }

            // Taking focus here, before the button is released, runs OnGotFocus and its SelectAll;
            // OnMouseUp then keeps that selection.
            _isFocused = false;
            this.Focus();
        }
    }
}
