/*
 * An MvvmLight message that bundles an error text, the message-box buttons to show and an optional
 * action for the Yes answer. OnYes stays null unless one is given, and the buttons default to OK.
 */
using System;
using System.Diagnostics;
using System.Windows;
using GalaSoft.MvvmLight.Messaging;
using SydeNo.Localisation;

namespace ViewModels.Messages;

public class UserErrorMessage : MessageBase
{
    /// <summary>
    /// A new instance is built on each read, with a localized text, Yes/No buttons and an action
    /// that opens a web page through the shell.
    /// </summary>
    public static UserErrorMessage NoLicenceErrorMessage => 
        new(LocalizationProvider.Get("NoScageLicence"), MessageBoxButton.YesNo, delegate 
        {
            // The first two characters of the current language string form the page's language
            // segment, so "fr-FR" gives "fr".
            Process.Start(new ProcessStartInfo(
                "https://www.software-vendor.example/" + LocalizationProvider.GetCurrentLanguage().Substring(0, 2) +
                "/logiciels/scage-evaluation-request") { UseShellExecute = true });
        });

    public string ErrorMessage { get; }

    public MessageBoxButton MessageBoxButton { get; }

    public Action OnYes { get; }

    public UserErrorMessage(string errorMessage, MessageBoxButton messageBoxButton = MessageBoxButton.OK, Action onYes = null)
    {
        MessageBoxButton = messageBoxButton;
        ErrorMessage = errorMessage;
        OnYes = onYes;
    }
}
