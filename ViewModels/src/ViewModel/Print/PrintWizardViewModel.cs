/*
 * Prints chosen cases of the open file on a local or connected printer. Update lists the print
 * queues by full name and rebuilds one PrintCaseViewModel per case of the file, passing on the
 * OnDataChanged action. Print, run through PrintCommand, walks the cases marked for printing,
 * makes each current, waits for the main view model's calculation and fills a FlowDocument with
 * blocks taken from the main view model's own pages, graphs, drawings and tables. Each document is
 * paginated and its pages go into one XPS batch on the selected queue, and the case current
 * beforehand is made current again whatever happens.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Printing;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using CommonServiceLocator;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Providers.Validation.ModelValidation;
using ScageBusinessLibrary.Wall;
using SydeNo.Licence;
using SydeNo.ViewModels;
using ViewModels.Messages;
using ScageBusinessLibrary;
using ScageBusinessLibrary.Cases;
using SydeNo.GraphWithTable.Control;
using SydeNo.GraphWithTable.ViewModel;
using SydeNo.InteractiveDrawing.Control;
using SydeNo.InteractiveDrawing.Utils;
using SydeNo.Logging;
using ViewModels.ViewModel.Cage;
using ViewModels.ViewModel.CalculationDetails;
using ViewModels.ViewModel.CircularPreliminaryDesign;
using ViewModels.ViewModel.CircularPreliminaryDesignInteractionDiagramGenerator;
using ViewModels.ViewModel.CircularSteelSections;
using ViewModels.ViewModel.Listing.CircularCage;
using ViewModels.ViewModel.Listing.RectangularCage;
using ViewModels.ViewModel.Materials;
using ViewModels.ViewModel.PhasesEnvelopes;
using ViewModels.ViewModel.Project;
using ViewModels.ViewModel.Shared;
using ViewModels.ViewModel.Shared.PhaseEnvelope;
using ViewModels.ViewModel.SlsChecks;
using ViewModels.ViewModel.SteelSectionsViewModel;
using ViewModels.ViewModel.UlsChecks;
using FlowDocTable = SydeNo.PrintingHelpers.FlowDocTable;

namespace ViewModels.ViewModel.Print
{
    public class PrintWizardViewModel : UndoableDataVm<IScageFile>, IPrintWizardViewModel
    {
        /// <summary>
        /// Backing field of OnDataChanged, kept so Update can hand the same action to the cases it
        /// builds.
        /// </summary>
        private Action _onDataChanged;

        /// <summary>
        /// Emptied and refilled by each Update.
        /// </summary>
        public ObservableCollection<IPrintCaseViewModel> Cases { get; set; } = new ObservableCollection<IPrintCaseViewModel>();

        /// <summary>
        /// Full names of the queues found by Update; a queue with no full name is listed as an
        /// empty string.
        /// </summary>
        public IEnumerable<string> Printers { get; set; }

        /// <summary>
        /// Setting it pushes the action into every case already in Cases; cases added later get it
        /// in Update.
        /// </summary>
        public Action OnDataChanged
        {
            get => _onDataChanged;
            set
            {
                _onDataChanged = value;
                foreach (var scageCase in Cases)
                    scageCase.OnDataChanged = value;
            }
        }

        /// <summary>
        /// Print looks up the queue whose full name equals this; when none does, as with a null
        /// selection, the lookup throws and Print's catch logs the error and sends an error dialog
        /// message.
        /// </summary>
        public string SelectedPrinter { get; set; }

        /// <summary>
        /// Print and Sections cast this to the concrete MainViewModel to await its Calculation and
        /// read its tab flags, and Screen looks pages up in its ViewModels.
        /// </summary>
        public IMainViewModel MainViewModel { get; set; }

        public IScageFile CurrentFile => _context;

        /// <summary>
        /// False under an evaluation licence, which also makes PrintCommand unable to run through
        /// its can-execute check.
        /// </summary>
        public bool EnablePrint => !ServiceLocator.Current.GetInstance<ILicenceProvider>().IsEvaluation;

        /// <summary>
        /// Prints the cases to print on SelectedPrinter; it can run only while EnablePrint holds.
        /// </summary>
        public RelayCommand PrintCommand { get; }

        /// <summary>
        /// Outside design mode the base receives no file here; the command queries EnablePrint each
        /// time its can-execute is asked.
        /// </summary>
        public PrintWizardViewModel() : base(ViewModelBase.IsInDesignModeStatic
            ? ServiceLocator.Current.GetInstance<IScageFile>()
            : null)
        {
            PrintCommand = new RelayCommand(Print, () => EnablePrint);
        }

        /// <summary>
        /// Rebuilds the printer list and the case list after the base update. An exception anywhere
        /// in the try is caught with nothing further done, so the lists stay as far as they had
        /// got.
        /// </summary>
        public override void Update()
        {
            base.Update();
            try
            {
                Printers = new LocalPrintServer()
                    .GetPrintQueues(new[] {EnumeratedPrintQueueTypes.Local, EnumeratedPrintQueueTypes.Connections})
                    .ToList()
                    .Cast<PrintQueue>()
                    .Select(printer => printer.FullName ?? "")
                    .ToList();
                // Null when no queue was found.
                SelectedPrinter = Printers.FirstOrDefault();

                // Cleared first, so calling Update again replaces the cases instead of adding them
                // a second time.
                Cases.Clear();
                foreach (var scageCase in _context.ProjectCaseManager.Cases)
                {
                    var printCaseViewModel = new PrintCaseViewModel(scageCase);

                    // The PrintCaseViewModel constructor passes no file to its base outside design
                    // mode, so the file is given here.
                    printCaseViewModel.SetDatas(_context);
                    // Copies the action as it is now; a later assignment to OnDataChanged reaches
                    // these cases through its setter.
                    printCaseViewModel.OnDataChanged = OnDataChanged;

                    Cases.Add(printCaseViewModel);
                }
            }
            catch (Exception)
            {
                
            }
        }

        public override void Refresh()
        {
            base.Refresh();
            // EnablePrint depends on the licence provider, so it is raised and the command's
            // can-execute re-queried on every refresh.
            RaisePropertyChanged(nameof(EnablePrint));
            RaisePropertyChanged(nameof(Printers));
            RaisePropertyChanged(nameof(SelectedPrinter));
            PrintCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Prints one document on SelectedPrinter: for each case to print, its name, then each of its sections
        /// switched on, in the view the program shows it with on screen. Each case is made current as the case
        /// manager does, and its sections are written to the printer before the next case is made current, since
        /// the screens show the current case; the case that was current is made current again at the end. A
        /// calculation running is waited for before a case is made current, and the one that making it current
        /// launches (automatic calculation) before its sections are built.
        /// </summary>
        private async void Print()
        {
            // Kept so the finally block can make it current again after the loop has switched
            // through the cases.
            var currentCase = _context.ProjectCaseManager.CurrentCase;
            try
            {
                // The dialog is never shown; it is built only to read the printable area of the
                // selected queue.
                var dialog = new PrintDialog
                {
                    PrintQueue = new LocalPrintServer()
                        .GetPrintQueues(new[] {EnumeratedPrintQueueTypes.Local, EnumeratedPrintQueueTypes.Connections})
                        .First(printer => printer.FullName == SelectedPrinter)
                };
                var page = new Size(dialog.PrintableAreaWidth, dialog.PrintableAreaHeight);
                // Pages of every case are written between BeginBatchWrite and EndBatchWrite, so
                // they reach the queue as one document.
                var collator = PrintQueue.CreateXpsDocumentWriter(dialog.PrintQueue).CreateVisualsCollator();
                collator.BeginBatchWrite();
                var main = (MainViewModel) MainViewModel;
                // The loop walks a copy, so Update rebuilding Cases during the awaits below does
                // not disturb it.
                foreach (var printCase in Cases.Where(x => x.IsCaseToPrint).ToList())
                {
                    await main.Calculation;
                    MakeCurrent(printCase.Case);
                    await main.Calculation;
                    // Padding of 48 on each side leaves page.Width - 96 for content; a printable
                    // width of 816 gives 720, which Sections uses for drawings and table columns.
                    var document = new FlowDocument
                    {
                        PageWidth = page.Width, PageHeight = page.Height, ColumnWidth = page.Width, PagePadding = new Thickness(48)
                    };
                    document.Blocks.Add(new Paragraph(new Run(printCase.CaseName)) {FontSize = 18, FontWeight = FontWeights.SemiBold});
                    document.Blocks.AddRange(await Sections(printCase, page.Width - 96));

                    // ComputePageCount is called so that PageCount is final before the loop; each
                    // page's visual is then written to the shared batch.
                    var paginator = ((IDocumentPaginatorSource) document).DocumentPaginator;
                    paginator.ComputePageCount();
                    for (var pageNumber = 0; pageNumber < paginator.PageCount; pageNumber++)
                    {
                        collator.Write(paginator.GetPage(pageNumber).Visual);
                    }
                }

                collator.EndBatchWrite();
            }
            catch (Exception e)
            {
                // Any failure, such as a missing printer or page, is logged with its stack trace
                // and reported through the messenger.
                ServiceLocator.Current.GetInstance<ILoggerService>().Error(e.Message + ": " + e.StackTrace);
                ServiceLocator.Current.GetInstance<IMessenger>().Send(new OnErrorDialogMessage(e.Message));
            }
            finally
            {
                // Runs on success and on failure; MakeCurrent does nothing when that case is still
                // current.
                MakeCurrent(currentCase);
            }
        }

        /// <summary>
        /// Makes the case current as the case manager does: every page then takes it up.
        /// </summary>
        private void MakeCurrent(IScageCase scageCase)
        {
            // Returning early avoids sending a CaseChangedMessage when the case is already
            // current.
            if (_context.ProjectCaseManager.CurrentCase == scageCase)
                return;

            _context.ProjectCaseManager.CurrentCase = scageCase;
            ServiceLocator.Current.GetInstance<IMessenger>().Send(new CaseChangedMessage());
        }

        /// <summary>
        /// The sections of the current case that are switched on and whose page the menu offers for this case,
        /// each from the page that shows it, the page being made ready as it is when it is shown.
        /// </summary>
        private async Task<List<Block>> Sections(IPrintCaseViewModel printCase, double width)
        {
            var main = (MainViewModel) MainViewModel;
            // Each await of Screen prepares its page again, so a page used by several options,
            // such as the materials page, is prepared once per option.
            var blocks = new List<Block>();

            if (printCase.GeneralData)
            {
                var project = await Screen<ProjectViewModel>();
                var materials = await Screen<MaterialsViewModel>();
                blocks.AddRange(new[] {View(project.CaseManagerViewModel.CurrentCase), View(materials.StandardAnnex), View(materials.ConcreteEditor), View(materials.SteelEditor)});
            }

            if (printCase.BehavioralLaw)
                blocks.Add(View((await Screen<MaterialsViewModel>()).StressesCharts));

            if (printCase.PartialFactors)
                blocks.Add(View((await Screen<MaterialsViewModel>()).PartialFactors));

            // The graph list is built once and shared, so the graph and table options print the
            // same graphs in the same order.
            if (main.ShowPhaseEnvelopeTab && main.EnablePhaseEnvelopeTab && (printCase.EnvelopesList || printCase.PhaseDesignGraph || printCase.PhaseDesignTable))
            {
                var phases = await Screen<PhasesEnvelopesViewModel>();
                // Only graphs whose show flag is on are kept; with just bending moments and shear
                // forces shown, two graphs and the tables of those two are printed.
                var graphs = Shown((phases.BendingMoments, phases.ShowBendingMoments), (phases.BendingMomentsX, phases.ShowBendingMomentsX),
                    (phases.BendingMomentsY, phases.ShowBendingMomentsY), (phases.ShearForces, phases.ShowShearForces),
                    (phases.ShearForcesX, phases.ShowShearForcesX), (phases.ShearForcesY, phases.ShowShearForcesY),
                    (phases.AxialForces, phases.ShowAxialForces));
                if (printCase.EnvelopesList)
                    blocks.Add(View(phases.EnvelopesViewModel));
                if (printCase.PhaseDesignGraph)
                    blocks.AddRange(graphs.Select(Graph));
                if (printCase.PhaseDesignTable)
                    blocks.AddRange(Tables(phases, width, graphs));
            }

            if (main.ShowSteelSectionsTab && main.EnableSteelSectionsTab)
            {
                // A non-rectangular case takes the second branch, which also serves the circular
                // elevation and available sections options.
                if (printCase.IsRectangular && (printCase.PhaseDesignSteelGraph || printCase.PhaseDesignSteelTable))
                {
                    var steel = await Screen<SteelSectionsTabViewModel>();
                    if (printCase.PhaseDesignSteelGraph)
                        blocks.AddRange(new[] {steel.AsLong, steel.AsTrans}.Select(Graph));
                    if (printCase.PhaseDesignSteelTable)
                        blocks.AddRange(Tables(steel, width, steel.AsLong, steel.AsTrans));
                }
                else if (!printCase.IsRectangular && (printCase.PhaseDesignSteelGraph || printCase.PhaseDesignSteelTable || printCase.CircularElevation || printCase.AvailableSectionsGraphs))
                {
                    var circular = await Screen<CircularSteelSectionsTabViewModel>();
                    // When the steel section is not retained every pair below is false, so only
                    // the elevation drawing, if chosen, comes from this page.
                    var retained = circular.IsRetainedSteelSection;
                    var graphs = Shown((circular.TauFlexuralMobilised, retained && circular.ShowTauFlexuralMobilised),
                        (circular.AxialForces, retained && circular.ShowAxialForces), (circular.MCombined, retained && circular.ShowMCombined),
                        (circular.TauShearMobilised, retained && circular.ShowTauShearMobilised), (circular.VCombined, retained && circular.ShowVCombined),
                        (circular.TensileSteelStress, retained && circular.ShowTensileSteelStress),
                        (circular.ConcreteCompressiveStress, retained && circular.ShowConcreteCompressiveStress),
                        (circular.CircularSlsCrack, retained && circular.ShowCircularSlsCrack));
                    if (printCase.CircularElevation)
                        blocks.Add(Drawing(circular.ElevationDrawingService, width, 400));
                    if (printCase.PhaseDesignSteelGraph)
                        blocks.AddRange(graphs.Select(Graph));
                    if (printCase.PhaseDesignSteelTable)
                        blocks.AddRange(Tables(circular, width, graphs));
                    if (printCase.AvailableSectionsGraphs)
                        blocks.AddRange(Shown((circular.LongitudinalSteelSection, retained && circular.ShowLongitudinalSteelSection),
                            (circular.TransversalSteelSection, retained && circular.ShowTransversalSteelSection)).Select(Graph));
                }
            }

            if (printCase.CrossSectionDetails && main.ShowCalculationDetailsTab && main.EnableCalculationDetailsTab)
                blocks.Add(View(await Screen<CalculationDetailsViewModel>()));

            if (main.ShowModule2 && main.EnableCageInputTab && (printCase.Mod2Sections || printCase.Mod2Elevation || printCase.Mod2Graphs))
            {
                var cage = await Screen<Module2EditorViewModel>();
                if (printCase.Mod2Sections)
                    blocks.Add(View(cage.CageEditorViewModel));
                if (printCase.Mod2Elevation)
                    blocks.Add(Drawing(cage.CageResultViewModel.DrawingService, width, 450));
                if (printCase.Mod2Graphs)
                    blocks.AddRange(new[] {cage.CageResultViewModel.LongitudinalGraph, cage.CageResultViewModel.TransversalGraph}.Select(Graph));
            }

            if (printCase.CageUlsChecks && main.ShowModule2 && main.EnableCageTabs)
                blocks.Add(View(await Screen<Module2UlsChecksViewModel>()));

            if (printCase.CageSlsChecks && main.ShowELSCheck && main.EnableELSCheck)
                blocks.Add(View(await Screen<Module2ChecksViewModel>()));

            // The listing page is chosen by the case's section type.
            if (printCase.CageComposition && main.ShowListingTab && main.EnableListingTab)
                blocks.Add(printCase.IsRectangular ? View(await Screen<Module2ListingViewModel>()) : View(await Screen<CircularCageListingViewModel>()));

            // This block checks only that the pile tab is shown, not that it is enabled.
            if (main.ShowPilePreliminaryDesignTab && (printCase.PilePreliminaryDesign || printCase.UlsResult || printCase.SlsResult))
            {
                var pile = await Screen<PilePreliminaryDesignTabViewModel>();
                if (printCase.PilePreliminaryDesign)
                    blocks.Add(View(pile));
                if (printCase.UlsResult)
                    blocks.AddRange(Shown((pile.Results.UlsInteractionDiagram, pile.Results.ShowUlsInteractionDiagram)).Select(Graph));
                if (printCase.SlsResult)
                    blocks.AddRange(Shown((pile.Results.SlsInteractionDiagram, pile.Results.ShowSlsInteractionDiagram)).Select(Graph));
            }

            if (printCase.InteractionDiagramGenerator && main.ShowInteractionDiagramGeneratorPreliminaryDesignTab)
                blocks.Add(View(await Screen<InteractionDiagramGeneratorPreliminaryDesignTabViewModel>()));

            return blocks;
        }

        /// <summary>
        /// The page of the main view model, made ready for the current case as the main view model does when it
        /// shows it: updated, refreshed and, where it holds results, with its results reloaded.
        /// </summary>
        private async Task<T> Screen<T>() where T : IViewModelBased
        {
            // First throws when the main view model holds no page of type T, which ends Print
            // through its catch.
            var page = MainViewModel.ViewModels.OfType<T>().First();
            page.Update();
            page.Refresh();
            if (page is IContainsResultViewModel results)
                await results.ReloadResults();
            return page;
        }

        /// <summary>
        /// Keeps the graphs whose flag is true, in the order given.
        /// </summary>
        private static IGraphWithTableViewModel[] Shown(params (IGraphWithTableViewModel Graph, bool IsShown)[] graphs) =>
            graphs.Where(x => x.IsShown).Select(x => x.Graph).ToArray();

        /// <summary>
        /// The view model in the view its DataTemplate gives it on screen.
        /// </summary>
        private static Block View(object viewModel) => new BlockUIContainer(new ContentControl {Content = viewModel, Focusable = false});

        /// <summary>
        /// Each graph gets a fixed height of 300.
        /// </summary>
        private static Block Graph(IGraphWithTableViewModel graph) => new BlockUIContainer(new GraphWithTable {DataContext = graph, Height = 300});

        /// <summary>
        /// The drawing laid out and drawn at its printed size, since the control draws at its own size and
        /// again only when that size changes.
        /// </summary>
        private static Block Drawing(IDrawingService drawingService, double width, double height)
        {
            var control = new InteractiveDrawingControl {Width = width, Height = height};
            control.Measure(new Size(width, height));
            control.Arrange(new Rect(0, 0, width, height));
            control.DrawingService = drawingService;
            return new BlockUIContainer(control);
        }

        /// <summary>
        /// The rows of the graphs' tables, as the page shows them in its table view, laid out by the report's
        /// table renderer; the page is put back in the view it was in.
        /// </summary>
        private static List<Block> Tables(IPhasesEnvelopesBasedViewModel page, double width, params IGraphWithTableViewModel[] graphs)
        {
            var shown = page.ShowGraphTable;
            // Render reads each graph's TableResult while the page is in its table view.
            page.ShowGraphTable = EnumGraphTable.Table;
            var blocks = graphs.SelectMany(graph => FlowDocTable.DocumentRenderer.Render(Table(graph.TableResult, width), 12, 80))
                .Select(grid => (Block) new BlockUIContainer(grid)).ToList();
            page.ShowGraphTable = shown;
            return blocks;
        }

        private static FlowDocTable.IDataTable Table(DataTable table, double width) => new FlowDocTable.DataTable
        {
            Columns = table.Columns.Cast<DataColumn>().Select(column => (FlowDocTable.IColumn) new FlowDocTable.Column
            {
                TitleLines = new List<List<FlowDocTable.IRunFormattedText>> {new List<FlowDocTable.IRunFormattedText> {Text(column.Caption, FontWeights.Bold)}},
                TitleHorizontalAlignment = TextAlignment.Center,
                DataHorizontalAlignment = TextAlignment.Right,
                VerticalAlignment = VerticalAlignment.Bottom,
                Width = width / Math.Min(table.Columns.Count, 13)
            }).ToList(),
            DataLines = table.Rows.Cast<DataRow>().Select(row => (FlowDocTable.IRow) new FlowDocTable.Row
            {
                // Every cell is written as its ToString text in normal weight, while the captions
                // above are bold.
                Cells = row.ItemArray.Select(cell => Text(cell.ToString(), FontWeights.Normal)).ToList()
            }).ToList()
        };

        /// <summary>
        /// All table text is black, size 9, on the baseline.
        /// </summary>
        private static FlowDocTable.IRunFormattedText Text(string text, FontWeight fontWeight) => new FlowDocTable.RunFormattedText
        {
            Text = text, FontSize = 9, Foreground = Brushes.Black, FontWeight = fontWeight, BaseLineAlignment = BaselineAlignment.Baseline
        };
    }
}
