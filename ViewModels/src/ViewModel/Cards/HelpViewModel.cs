/*
 * Opens a localized HTML manual page in the system's default handler. The pages live in a Manual
 * folder beside the executing assembly. The command takes a page file name and first tries the
 * subfolder named after the current UI culture's two-letter language code. If that file does not
 * exist, it opens the English subfolder's copy instead. Any exception is logged rather than
 * thrown.
 */
using CommonServiceLocator;

using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;

using Providers;

using ScageBusinessLibrary;

using System.IO;

using SydeNo.Logging;
using SydeNo.ViewModels;

using System.Reflection;
using System;
using System.Diagnostics;
using WPFLocalizeExtension.Engine;

using ViewModels.ViewModel.Shared;

namespace ViewModels.ViewModel.Cards
{
    public class HelpViewModel : UndoableDataVm<IScageFile>, IHelpViewModel
    {
        /// <summary>
        /// In design mode the base receives an IScageFile from the service locator; at run time it
        /// receives null.
        /// </summary>
        public HelpViewModel() : base(ViewModelBase.IsInDesignModeStatic ? ServiceLocator.Current.GetInstance<IScageFile>() : null)
        {
            ShowHtmlPage = new RelayCommand<string>(page =>
            {
                    try
                    {
                        var currentAssemblyDirectoryName = Path.GetDirectoryName(Assembly.GetExecutingAssembly().CodeBase);

                        // CodeBase is a URI, so GetDirectoryName yields a string such as
                        // "file:\C:\App". Dropping the six-character "file:\" prefix leaves the
                        // plain path "C:\App".
                        if (currentAssemblyDirectoryName.StartsWith(@"file:\"))
                        {
                            currentAssemblyDirectoryName = currentAssemblyDirectoryName.Substring(6);
                        }

                        // For culture fr and page "index.html" this checks
                        // "C:\App\Manual\fr\index.html".
                        if (File.Exists(currentAssemblyDirectoryName + @"\Manual\" + LocalizeDictionary.Instance.Culture.TwoLetterISOLanguageName + "\\" + page))
                        {
                            Process.Start(new ProcessStartInfo(currentAssemblyDirectoryName + @"\Manual\" + LocalizeDictionary.Instance.Culture.TwoLetterISOLanguageName + "\\" + page) { UseShellExecute = true });
                        }
                        else
                        {
                            // The English fallback is opened without an existence check, so a
                            // missing page ends in the catch block.
                            Process.Start(new ProcessStartInfo(currentAssemblyDirectoryName + @"\Manual\" + "en" + "\\" + page) { UseShellExecute = true });
                        }
                    }
                    catch (Exception e)
                    {
                        ServiceLocator.Current.GetInstance<ILoggerService>()
                            .Error(e.Message + ": " + e.StackTrace);
                    }
            });
        }

        public RelayCommand<string> ShowHtmlPage { get; }

        /// <summary>
        /// Constant true, not derived from any state.
        /// </summary>
        public bool HasModule2 => true;
    }
}
