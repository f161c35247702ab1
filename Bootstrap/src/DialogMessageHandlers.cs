/*
 * Register hooks six message types to handlers, and each handler runs synchronously on the
 * application dispatcher captured at registration. The handlers answer in three ways: they write
 * DialogResult (and DialogFileName) onto the message's view model, run an OnYes callback, or open
 * a DialogWindow for a wizard view model. Message boxes are owned by the message's parent window,
 * then by the main window, and have no owner when neither exists. Register reads
 * Application.Current, so it must run after the application object is created, as OnStartup does.
 */
using System;
using System.Linq;
using System.Windows;
using GalaSoft.MvvmLight.Messaging;
using Microsoft.Win32;
using ViewModels.Messages;
using ViewModels.Shared;
using DialogResult = ViewModels.Shared.DialogResult;

namespace Desktop
{
    /// <summary>
    /// The program's answers to the dialog messages the view models send: message boxes, file dialogs and the
    /// windows of the wizards.
    /// </summary>
    public static class DialogMessageHandlers
    {
        /// <summary>
        /// Title shown on every message box raised by these handlers.
        /// </summary>
        private const string Caption = "Scage";

        public static void Register(IMessenger messenger)
        {
            // Error and warning messages only show their text with an OK button; nothing is
            // written back to the sender.
            Register<OnErrorDialogMessage>(messenger, m => Show(m.Parent, m.Error, MessageBoxButton.OK, MessageBoxImage.Error));
            Register<OnWarningDialogMessage>(messenger, m => Show(m.Parent, m.Error, MessageBoxButton.OK, MessageBoxImage.Warning));
            Register<UserErrorMessage>(messenger, OnUserError);
            Register<OnConfirmationDialogMessage>(messenger, OnConfirmation);
            Register<OnOpenFileDialogMessage>(messenger, OnOpenFileDialog);
            Register<OnOpenDialogMessage>(messenger, OnOpenDialog);
        }

        /// <summary>
        /// The calculation tasks send some of these messages from a worker thread: each dialog is shown on the UI
        /// thread, and the sender goes on once it is answered.
        /// </summary>
        private static void Register<TMessage>(IMessenger messenger, Action<TMessage> handler)
        {
            // Captured once at registration, so every handler runs on this application's
            // dispatcher whatever thread sends the message.
            var dispatcher = Application.Current.Dispatcher;
            // Application.Current is the recipient, and keepTargetAlive holds the lambda strongly,
            // so the registration lasts as long as the messenger.
            messenger.Register<TMessage>(Application.Current, m => dispatcher.Invoke(() => handler(m)), keepTargetAlive: true);
        }

        private static MessageBoxResult Show(Window parent, string text, MessageBoxButton button, MessageBoxImage image)
        {
            // Before the main window exists, both owners can be null and the box is shown unowned.
            var owner = parent ?? Application.Current.MainWindow;
            return owner != null
                ? MessageBox.Show(owner, text, Caption, button, image)
                : MessageBox.Show(text, Caption, button, image);
        }

        private static void OnUserError(UserErrorMessage message)
        {
            // Only a Yes answer runs OnYes, so the callback can run only when the message's
            // buttons include Yes.
            if (Show(null, message.ErrorMessage, message.MessageBoxButton, MessageBoxImage.Error) == MessageBoxResult.Yes)
            {
                message.OnYes?.Invoke();
            }
        }

        private static void OnConfirmation(OnConfirmationDialogMessage message)
        {
            switch (Show(message.Parent, message.Message, MessageBoxButton.YesNoCancel, MessageBoxImage.Question))
            {
                case MessageBoxResult.Yes:
                    message.ViewModel.DialogResult = DialogResult.Yes;
                    break;
                case MessageBoxResult.No:
                    message.ViewModel.DialogResult = DialogResult.No;
                    break;
                // Cancel, and closing the box without choosing, both map to DialogResult.Cancel.
                default:
                    message.ViewModel.DialogResult = DialogResult.Cancel;
                    break;
            }
        }

        private static void OnOpenFileDialog(OnOpenFileDialogMessage message)
        {
            // Every FileDialogType other than Save opens an open-file dialog.
            FileDialog dialog = message.FileDialogType == FileDialogType.Save ? new SaveFileDialog() : new OpenFileDialog();
            // A null filter leaves the dialog's default filter in place.
            if (message.Filter != null)
            {
                dialog.Filter = message.Filter;
            }

            // ShowDialog returns a nullable bool; false and null both end as Cancel and leave
            // DialogFileName unchanged.
            if (dialog.ShowDialog(Application.Current.MainWindow) == true)
            {
                message.ViewModel.DialogFileName = dialog.FileName;
                message.ViewModel.DialogResult = DialogResult.Yes;
            }
            else
            {
                message.ViewModel.DialogResult = DialogResult.Cancel;
            }
        }

        private static void OnOpenDialog(OnOpenDialogMessage message)
        {
            // A window that may be opened once only is brought to the front when it is already open.
            if (!message.CanOpenMultipleTimes && message.ViewModel.IsOpened)
            {
                // The open window is found by its DataContext; if none matches, nothing is shown
                // and no new window opens.
                Application.Current.Windows.OfType<DialogWindow>().FirstOrDefault(w => w.DataContext == message.ViewModel)?.Activate();
                return;
            }

            var window = new DialogWindow(message.ViewModel)
            {
                Owner = message.Parent ?? Application.Current.MainWindow,
                ResizeMode = message.CanResize ? ResizeMode.CanResize : ResizeMode.NoResize,
            };
            if (message.CloseAction != null)
            {
                // Closing runs before DialogWindow.OnClosed, so this handler can still cancel the
                // close.
                window.Closing += message.CloseAction;
            }

            if (message.IsModal)
            {
                // ShowDialog blocks, so a sender waiting in dispatcher.Invoke goes on only after
                // the window closes; Show returns at once.
                window.ShowDialog();
            }
            else
            {
                window.Show();
            }
        }
    }
}
