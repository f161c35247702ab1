/*
 * Shows the design results of a rectangular section as two pairs of charts, one pair for SLS and
 * one for ULS: a cross-section drawing with steel areas and dimension arrows, and a profile of
 * strains or stresses over the height. The constructor attaches one renderer to each
 * section-drawing chart and turns off table population on all four chart models. Refresh(results,
 * calcParameters, designParameters) sets axis titles and ranges, builds series and annotations for
 * both limit states, renders all four charts, then passes the results on to the detailed results
 * view model. SelectedGraph chooses which chart of each pair AsideDraw and StrainChart return. The
 * parameterless Update and Refresh only re-raise change notifications for those derived
 * properties.
 */
using CommonServiceLocator;
using GalaSoft.MvvmLight.Ioc;
using OxyPlot;
using VerticalAlignment = System.Windows.VerticalAlignment;
using Providers.DataFormater;
using ScageBusinessLibrary;
using ScageBusinessLibrary.Options;
using ScageBusinessLibrary.Results.Design;
using ScageBusinessLibrary.Results.Design.Sls.Flexural;
using ScageBusinessLibrary.Results.Design.Sls.Flexural.Interfaces;
using ScageBusinessLibrary.Results.Design.Uls;
using ScageBusinessLibrary.Wall;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using SydeNo.GraphWithTable.ViewModel;
using SydeNo.Localisation;
using UnitsNet;
using ViewModels.Messages;
using ViewModels.Shared;
using ViewModels.ViewModel.Cards;
using ViewModels.ViewModel.Calculator;
using ViewModels.ViewModel.Charts;
using ViewModels.ViewModel.Results;
using ScageBusinessLibrary.CalcParameters;
using ScageBusinessLibrary.Shared;

namespace ViewModels.ViewModel.Shared
{
    public abstract class DesignGraphCardViewModel : CardViewModel, IDesignGraphCardViewModel
    {
        #region --------------fields--------------
        /// <summary>
        /// Backing field for SelectedGraph; any value other than Uls makes AsideDraw and
        /// StrainChart return the SLS charts.
        /// </summary>
        private EnumSlsUls _selectedGraph;
        private bool _isDetailsExpanded;

        /// <summary>
        /// Each renderer is bound to its own section-drawing chart in the constructor and also
        /// supplies the first series of the strain chart of the same limit state.
        /// </summary>
        private readonly IAsideDrawRenderer _asideDrawRendererSls;
        private readonly IAsideDrawRenderer _asideDrawRendererUls;

        #endregion

        #region --------------construct & destruct--------------
        /// <summary>
        /// Passed to ReinforcedConcreteCalcViewModel.Refresh at the end of the full Refresh.
        /// </summary>
        protected abstract bool _isCalculator { get; }

        /// <summary>
        /// Called by the SelectedGraph setter after every assignment, once StrainChart has been
        /// raised.
        /// </summary>
        public abstract void Notify();

        /// <summary>
        /// Drawn centred just below the bottom face of the section drawing.
        /// </summary>
        public abstract string LeftLegend { get; }

        /// <summary>
        /// Drawn centred just above the top face of the section drawing.
        /// </summary>
        public abstract string RightLegend { get; }

        /// <summary>
        /// Read from _context on every access; Refresh returns early when it is null, and its
        /// UnitSystem picks the unit text of axis titles and annotations.
        /// </summary>
        private IProjectInfos _infos
        {
            get
            {
                return _context.ProjectInfos;
            }
        }

        /// <summary>
        /// AsideDrawSls and AsideDrawUls must be assigned before the renderers, because each
        /// renderer's ChartModel is taken from them.
        /// </summary>
        public DesignGraphCardViewModel(

            IConcreteCalcDetailedResultsViewModel detailedResults,
            IAsideDrawRenderer asideDrawRendererSls,
            IAsideDrawRenderer asideDrawRendererUls,
            IGraphWithTableViewModel asideDrawSls,
            IGraphWithTableViewModel asideDrawUls,
            IGraphWithTableViewModel strainChartUls,
            IGraphWithTableViewModel strainChartSls,
            IScageFile scageFile) : base(scageFile)
        {
            ReinforcedConcreteCalcViewModel = detailedResults;

            AsideDrawSls = asideDrawSls;
            AsideDrawUls = asideDrawUls;

            StrainChartUls = strainChartUls;
            // Table population is switched off on every chart this class owns, the section
            // drawings through their renderers.
            StrainChartUls.PopulateTable = false;
            StrainChartSls = strainChartSls;
            StrainChartSls.PopulateTable = false;

            _asideDrawRendererSls = asideDrawRendererSls;
            _asideDrawRendererSls.ChartModel = AsideDrawSls;
            // Set through the renderer's ChartModel, which was assigned the SLS section drawing on
            // the line before.
            _asideDrawRendererSls.ChartModel.PopulateTable = false;
            _asideDrawRendererUls = asideDrawRendererUls;
            _asideDrawRendererUls.ChartModel = AsideDrawUls;
            _asideDrawRendererUls.ChartModel.PopulateTable = false;
        }

        #endregion

        #region --------------public methods--------------

        /// <summary>
        /// AsideDraw and StrainChart are computed from SelectedGraph, and ShowDetails has no
        /// notification of its own, so all three are raised here after the base update.
        /// </summary>
        public override void Update()
        {
            base.Update();
            RaisePropertyChanged(nameof(StrainChart));
            RaisePropertyChanged(nameof(AsideDraw));
            RaisePropertyChanged(nameof(ShowDetails));
        }

        

        #endregion

        #region --------------public properties--------------

        public IConcreteCalcDetailedResultsViewModel ReinforcedConcreteCalcViewModel { get; }

        public IGraphWithTableViewModel AsideDrawUls { get; }

        public IGraphWithTableViewModel AsideDrawSls { get; }
        /// <summary>
        /// Any SelectedGraph other than Uls returns the SLS drawing.
        /// </summary>
        public IGraphWithTableViewModel AsideDraw
        {
            get
            {
                return SelectedGraph != EnumSlsUls.Uls ? AsideDrawSls : AsideDrawUls;
            }
        }

        public IGraphWithTableViewModel StrainChart
        {
            get
            {
                return SelectedGraph != EnumSlsUls.Uls ? StrainChartSls : StrainChartUls;
            }
        }

        public IGraphWithTableViewModel StrainChartUls { get; }
        public IGraphWithTableViewModel StrainChartSls { get; }

        #endregion

        #region --------------public methods--------------

        /// <summary>
        /// Needs non-null calcParameters and designParameters whenever results and project infos
        /// are present; with null results or infos it only hides the details and leaves every chart
        /// as it was.
        /// </summary>
        public void Refresh(ISectionResults results, ICalculationParameters calcParameters, IRectangularDesignParameters designParameters)
        {

            if (results == null || _infos == null)
            {
                // ShowDetails is a plain auto property, so this change reaches the view only when
                // Update or the parameterless Refresh raises it.
                ShowDetails = false;
                return;
            }
            else
            {
                ShowDetails = true;
            }

            var _optionFile = ServiceLocator.Current.GetInstance<IOptionFile>();
            AsideDrawSls.GraphXTitle = LocalizationProvider.Get("SlsSteelSections") ?? "";
            AsideDrawUls.GraphXTitle = LocalizationProvider.Get("UlsSteelSections") ?? "";
            // GetStrainsSeries sets GraphXTitle of both strain charts again further down, so these
            // X titles are replaced within the same call.
            StrainChartSls.GraphXTitle = LocalizationProvider.Get("Stress") + " [" + DataFormatToStringConverter.Convert(EnumDataFormat.SquareMeterArea, _infos.UnitSystem) + "]";
            StrainChartSls.GraphYTitle = LocalizationProvider.Get("Levels") + " [" + DataFormatToStringConverter.Convert(EnumDataFormat.MeterLength, _infos.UnitSystem) + "]";
            StrainChartUls.GraphXTitle = LocalizationProvider.Get("Strains") + " [‰]";
            StrainChartUls.GraphYTitle = LocalizationProvider.Get("Levels") + " [" + DataFormatToStringConverter.Convert(EnumDataFormat.MeterLength, _infos.UnitSystem) + "]";

            // Both section drawings get an X range of 1.2 times the half-width on each side,
            // centred on the section; a 1.0 m wide section gives -0.6 to 0.6 m. The strain charts
            // get their ranges inside GetStrainsSeries.
            AsideDrawSls.GraphXMaxValue = calcParameters.RectangularSectionGeometry.Width.Meters / 2 * 1.2;
            AsideDrawSls.GraphXMinValue = -calcParameters.RectangularSectionGeometry.Width.Meters / 2 * 1.2;
            AsideDrawUls.GraphXMaxValue = calcParameters.RectangularSectionGeometry.Width.Meters / 2 * 1.2;
            AsideDrawUls.GraphXMinValue = -calcParameters.RectangularSectionGeometry.Width.Meters / 2 * 1.2;

            // Each limit state uses its own renderer and is passed its own EnumSlsUls value.
            AsideDrawSls.SeriesCollection = _asideDrawRendererSls.GetAsideDrawSeries(results, calcParameters, designParameters, EnumSlsUls.Sls);
            AsideDrawSls.AnnotationsCollection = GetAsideDrawAnnotations(results, calcParameters, designParameters, EnumSlsUls.Sls);
            AsideDrawUls.SeriesCollection = _asideDrawRendererUls.GetAsideDrawSeries(results, calcParameters, designParameters, EnumSlsUls.Uls);
            AsideDrawUls.AnnotationsCollection = GetAsideDrawAnnotations(results, calcParameters, designParameters, EnumSlsUls.Uls);

            // Besides the series, this call sets the X title and X range of the chart model it is
            // given.
            StrainChartUls.SeriesCollection = GetStrainsChartSeries(results, calcParameters, designParameters, StrainChartUls, EnumSlsUls.Uls);
            StrainChartSls.SeriesCollection = GetStrainsChartSeries(results, calcParameters, designParameters, StrainChartSls, EnumSlsUls.Sls);

            // Rendering comes after every title, range, series and annotation has been assigned.
            AsideDrawSls.Render();
            AsideDrawUls.Render();
            StrainChartUls.Render();
            StrainChartSls.Render();

            ReinforcedConcreteCalcViewModel.Refresh(results, _context, designParameters, _isCalculator);

            // Only AsideDraw is raised here; StrainChart and ShowDetails are raised by Update, the
            // parameterless Refresh and the SelectedGraph setter.
            RaisePropertyChanged(nameof(AsideDraw));
        }

        /// <summary>
        /// Coordinates are in meters with the origin at the section centre and Y upwards, so the
        /// top face sits at +halfThick and the bottom face at -halfThick. Returns an empty
        /// collection when results is null.
        /// </summary>
        private IAnnotationsCollection GetAsideDrawAnnotations(ISectionResults results, ICalculationParameters calcParameters, IRectangularDesignParameters designParameters, EnumSlsUls slsUls)
        {
            AnnotationsCollection read = new AnnotationsCollection();
            if (results != null)
            {
                ISectionDesignResultsUls resultsUls = results.Design.Uls;
                ISectionDesignResultsSls resultsSls = results.Design.Sls;
                double textTop;
                double textBot;
                // The area values are rounded to two decimals in square centimetres; the AsLeft
                // value is named textTop and the AsRight value textBot.
                if (slsUls == EnumSlsUls.Sls)
                {
                    textTop = Math.Round(resultsSls.AsLeft.SquareCentimeters, 2);
                }
                else
                {
                    textTop = Math.Round(resultsUls.AsLeft.SquareCentimeters, 2);
                }

                if (slsUls == EnumSlsUls.Sls)
                {
                    textBot = Math.Round(resultsSls.AsRight.SquareCentimeters, 2);
                }
                else
                {
                    textBot = Math.Round(resultsUls.AsRight.SquareCentimeters, 2);
                }

                var sectionGeom = calcParameters.RectangularSectionGeometry;
                var halfThick = sectionGeom.Thickness.Meters / 2;

                // The green label with the AsRight value sits at the upper steel level (halfThick
                // - Dtop), and the blue label with the AsLeft value at the lower steel level
                // (-halfThick + Dbottom), both on the centre line.
                read.Add(new Annotation { Color = Colors.ForestGreen, Fill = Colors.ForestGreen, Y = halfThick - designParameters.SteelPositionModule1.Dtop.Meters, X = 0, Text = textBot + " " + SquareCentimeterAreaDataFormater.GetUnit(_infos.UnitSystem) });
                read.Add(new Annotation { Color = Colors.DarkBlue, Fill = Colors.DarkBlue, Y = -halfThick + designParameters.SteelPositionModule1.Dbottom.Meters, X = 0, Text = textTop + " " + SquareCentimeterAreaDataFormater.GetUnit(_infos.UnitSystem) });

                ArrowAnnotation arrow;
                // The right arrow sits 10% of the half-width outside the right face. When the
                // chosen limit state has a non-zero negative moment it runs from the bottom face
                // up to the upper steel and is labelled thickness - Dtop; e.g. thickness 0.30 m
                // and Dtop 0.05 m give an arrow from -0.15 to 0.10 labelled 0.25.
                if ((designParameters.LoadSection.Uls.MNeg.KilonewtonMeters != 0 && slsUls == EnumSlsUls.Uls) || (designParameters.LoadSection.Sls.MNeg.KilonewtonMeters != 0 && slsUls == EnumSlsUls.Sls))
                {
                    arrow = new ArrowAnnotation
                    {
                        StartPoint = new DataPoint(sectionGeom.Width.Meters * 1.1 / 2, -halfThick),
                        EndPoint = new DataPoint(sectionGeom.Width.Meters * 1.1 / 2, halfThick - designParameters.SteelPositionModule1.Dtop.Meters),
                        Color = Colors.Black,
                    };
                    read.Add(new Annotation { Color = Colors.Black, Fill = Colors.Transparent, Y = 0, X = sectionGeom.Width.Meters * 1.1 / 2, TextHorizontalAlignment = System.Windows.HorizontalAlignment.Left, TextVerticalAlignment = VerticalAlignment.Top, Text = string.Format("{0} {1}", Math.Round(sectionGeom.Thickness.Meters - designParameters.SteelPositionModule1.Dtop.Meters, 2), MeterLengthDataFormater.GetUnit(_infos.UnitSystem)) });
                    read.Add(arrow);
                }
                else
                {
                    // Otherwise the arrow runs from the top face down to the lower steel, labelled
                    // thickness - Dbottom, with the label hanging below Y = 0.
                    arrow = new ArrowAnnotation
                    {
                        StartPoint = new DataPoint(sectionGeom.Width.Meters * 1.1 / 2, halfThick),
                        EndPoint = new DataPoint(sectionGeom.Width.Meters * 1.1 / 2, -halfThick + designParameters.SteelPositionModule1.Dbottom.Meters),
                        Color = Colors.Black,
                    };
                    read.Add(new Annotation { Color = Colors.Black, Fill = Colors.Transparent, Y = 0, X = sectionGeom.Width.Meters * 1.1 / 2, TextHorizontalAlignment = System.Windows.HorizontalAlignment.Left, TextVerticalAlignment = VerticalAlignment.Bottom, Text = string.Format("{0} {1}", Math.Round(sectionGeom.Thickness.Meters - designParameters.SteelPositionModule1.Dbottom.Meters, 2), MeterLengthDataFormater.GetUnit(_infos.UnitSystem)) });
                    read.Add(arrow);
                }

                // The left arrows mark the covers: this one from the top face down to the upper
                // steel, labelled Dtop at its midpoint and right-aligned so the text sits left of
                // the arrow.
                arrow = new ArrowAnnotation
                {
                    StartPoint = new DataPoint(-sectionGeom.Width.Meters * 1.1 / 2, halfThick),
                    EndPoint = new DataPoint(-sectionGeom.Width.Meters * 1.1 / 2, halfThick - designParameters.SteelPositionModule1.Dtop.Meters),
                    Color = Colors.Black,
                };
                read.Add(new Annotation { Color = Colors.Black, Fill = Colors.Transparent, Y = halfThick - designParameters.SteelPositionModule1.Dtop.Meters / 2, X = -sectionGeom.Width.Meters * 1.1 / 2, TextHorizontalAlignment = System.Windows.HorizontalAlignment.Right, TextVerticalAlignment = VerticalAlignment.Center, Text = string.Format("{0} {1}", Math.Round(designParameters.SteelPositionModule1.Dtop.Meters, 2), MeterLengthDataFormater.GetUnit(_infos.UnitSystem)) });
                read.Add(arrow);

                // Same for the lower cover, from the lower steel down to the bottom face, labelled
                // Dbottom.
                arrow = new ArrowAnnotation
                {
                    StartPoint = new DataPoint(-sectionGeom.Width.Meters * 1.1 / 2, -halfThick + designParameters.SteelPositionModule1.Dbottom.Meters),
                    EndPoint = new DataPoint(-sectionGeom.Width.Meters * 1.1 / 2, -halfThick),
                    Color = Colors.Black,
                };
                read.Add(new Annotation { Color = Colors.Black, Fill = Colors.Transparent, Y = -halfThick + designParameters.SteelPositionModule1.Dbottom.Meters / 2, X = -sectionGeom.Width.Meters * 1.1 / 2, TextHorizontalAlignment = System.Windows.HorizontalAlignment.Right, TextVerticalAlignment = VerticalAlignment.Center, Text = string.Format("{0} {1}", Math.Round(designParameters.SteelPositionModule1.Dbottom.Meters, 2), MeterLengthDataFormater.GetUnit(_infos.UnitSystem)) });
                read.Add(arrow);

                // The legends are placed on the centre line just outside the top and bottom faces.
                read.Add(new Annotation { Color = Colors.Black, Fill = Colors.Transparent, Y = sectionGeom.Thickness.Meters / 2, X = 0, TextHorizontalAlignment = System.Windows.HorizontalAlignment.Center, TextVerticalAlignment = VerticalAlignment.Bottom, Text = RightLegend });
                read.Add(new Annotation { Color = Colors.Black, Fill = Colors.Transparent, Y = -sectionGeom.Thickness.Meters / 2, X = 0, TextHorizontalAlignment = System.Windows.HorizontalAlignment.Center, TextVerticalAlignment = VerticalAlignment.Top, Text = LeftLegend });
            }

            return read;


        }

        #endregion

        #region --------------public properties--------------

        /// <summary>
        /// Set raises the SelectedGraph change; StrainChart is raised explicitly, and AsideDraw is
        /// not raised here.
        /// </summary>
        public EnumSlsUls SelectedGraph { get { return _selectedGraph; }
            set
            {
                Set(ref _selectedGraph, value);
                RaisePropertyChanged(nameof(StrainChart));
                Notify();
            }
        }
        

        /// <summary>
        /// Raises its own change through Set, unlike ShowDetails below.
        /// </summary>
        public bool IsDetailsExpanded { get { return _isDetailsExpanded; } set { Set(ref _isDetailsExpanded, value); } }
        
        /// <summary>
        /// Changed only by Refresh(results, ...), which sets it false on null results or infos and
        /// true otherwise.
        /// </summary>
        public bool ShowDetails { get; set; }

        #endregion

        #region --------------private methods--------------

        /// <summary>
        /// The transparent series from the renderer of the same limit state is added first, then
        /// the profile line built by GetStrainsSeries.
        /// </summary>
        private ISeriesCollection GetStrainsChartSeries(ISectionResults results, ICalculationParameters calcParameters, IRectangularDesignParameters designParameters, IGraphWithTableViewModel chartModel, EnumSlsUls selectedGraph)
        {
            SeriesCollection lstSeries = new SeriesCollection();
            if (selectedGraph == EnumSlsUls.Sls)
            {
                lstSeries.Add(_asideDrawRendererSls.TransparentOthonormalizedYSeries(true, calcParameters));
            }
            else
            {
                lstSeries.Add(_asideDrawRendererUls.TransparentOthonormalizedYSeries(true, calcParameters));
            }

            lstSeries.Add(GetStrainsSeries(results, calcParameters, designParameters, chartModel, selectedGraph));
            return lstSeries;

        }
        /// <summary>
        /// Besides the series, this sets the X title and X range of chartModel. It returns an empty
        /// solid line when results is null or any checked value is NaN, and in that case the range
        /// is left unchanged.
        /// </summary>
        private ISeries GetStrainsSeries(ISectionResults results, ICalculationParameters calcParameters, IRectangularDesignParameters designParameters, IGraphWithTableViewModel chartModel, EnumSlsUls selectedGraph)
        {
            // ULS plots strains in per mille; SLS plots stress-based values, with the unit in
            // parentheses here rather than the brackets used in Refresh.
            chartModel.GraphXTitle = selectedGraph == EnumSlsUls.Uls ? LocalizationProvider.Get("Strains") + " [‰]"
                : LocalizationProvider.Get("Stress") + " (" + DataFormatToStringConverter.Convert(EnumDataFormat.SquareMeterArea, _infos.UnitSystem) + ")";
            var retour = new LineSeries(ChartHelper.FormatNumber, ChartHelper.FormatNumber)
            {
                DataPointValues = new List<DataPoint>(),
                LineStyle = LineStyle.Solid,
                StrokeThickness = 2,
                Color = Colors.CornflowerBlue,
            };
            if (results == null)
            {
                return retour;
            }
            IRectangularSectionGeometry geometry = calcParameters.RectangularSectionGeometry;
            // These two hold the Y levels of the upper and lower steel, measured from the section
            // centre, not strains.
            var epsilonSTop = geometry.Thickness.Meters / 2 - designParameters.SteelPositionModule1.Dtop.Meters;
            var epsilonSBot = -geometry.Thickness.Meters / 2 + designParameters.SteelPositionModule1.Dbottom.Meters;
            double epsilonBot, epsilonTop, epsilonCTop, epsilonCBot, epsilonCC, sigmaCBot;

            if (selectedGraph == EnumSlsUls.Uls)
            {
                // An MPos value above zero selects the positive bending results; zero or negative
                // takes the negative branch. The positive case measures the compressed concrete
                // from the top face downward, and the negative case from the bottom face upward.
                if (designParameters.LoadSection.Uls.MPos.Value > 0)
                {
                    // Strains from the results are multiplied by 1000 to plot in per mille,
                    // matching the axis unit. The sign of the lower steel strain is flipped only
                    // for the FullyCompressedOnTop status.
                    epsilonBot = results.Design.Uls.PositiveFlexural.EpsilonS2u * 1000 * (results.Design.Uls.PositiveFlexural.CompoundBendingStatus == EnumCompoundBendingStatus.FullyCompressedOnTop ? -1 : 1);
                    // The upper steel strain is always negated in the positive case, whatever the
                    // status.
                    epsilonTop = -results.Design.Uls.PositiveFlexural.EpsilonS1 * 1000;
                    epsilonCTop = geometry.Thickness.Meters / 2;
                    epsilonCBot = geometry.Thickness.Meters / 2 - results.Design.Uls.PositiveFlexural.CompressedConcreteHeightReal.Meters;
                    // Concrete strains are scaled by 1000 like the steel strains, so 0.0035 plots
                    // as 3.5 per mille.
                    epsilonCC = results.Design.Uls.PositiveFlexural.EpsilonConcreteMax * 1000;
                    sigmaCBot = results.Design.Uls.PositiveFlexural.EpsilonConcreteMin * 1000;
                }
                else
                {
                    // For negative bending both steel strains are flipped for the FullyCompressedOnBottom
                    // and FullyCompressedOnTop statuses.
                    epsilonBot = results.Design.Uls.NegativeFlexural.EpsilonS2u * 1000 * (results.Design.Uls.NegativeFlexural.CompoundBendingStatus == EnumCompoundBendingStatus.FullyCompressedOnBottom
                        || results.Design.Uls.NegativeFlexural.CompoundBendingStatus == EnumCompoundBendingStatus.FullyCompressedOnTop ? -1 : 1);
                    epsilonTop = results.Design.Uls.NegativeFlexural.EpsilonS1 * 1000 * (results.Design.Uls.NegativeFlexural.CompoundBendingStatus == EnumCompoundBendingStatus.FullyCompressedOnBottom
                        || results.Design.Uls.NegativeFlexural.CompoundBendingStatus == EnumCompoundBendingStatus.FullyCompressedOnTop ? -1 : 1);
                    epsilonCTop = -geometry.Thickness.Meters / 2;
                    epsilonCBot = -geometry.Thickness.Meters / 2 + results.Design.Uls.NegativeFlexural.CompressedConcreteHeightReal.Meters;
                    epsilonCC = results.Design.Uls.NegativeFlexural.EpsilonConcreteMax * 1000;
                    sigmaCBot = results.Design.Uls.NegativeFlexural.EpsilonConcreteMin * 1000;
                }
            }
            else
            {
                // For SLS the steel values are stresses in megapascals divided by AlphaE, with
                // signs flipped per FlexuralSectionStatus; the concrete values are stresses in
                // megapascals and depth X is used as the compressed height.
                if (designParameters.LoadSection.Sls.MPos.Value > 0)
                {
                    epsilonBot = results.Design.Sls.PositiveFlexural.SigmaS2.Megapascals / results.Design.Sls.PositiveFlexural.AlphaE * (results.Design.Sls.PositiveFlexural.FlexuralSectionStatus == EnumCompoundBendingStatus.SimpleCompressed
                        || results.Design.Sls.PositiveFlexural.FlexuralSectionStatus == EnumCompoundBendingStatus.FullyOnTension ? -1 : 1);
                    epsilonTop = results.Design.Sls.PositiveFlexural.SigmaS1.Megapascals / results.Design.Sls.PositiveFlexural.AlphaE * (results.Design.Sls.PositiveFlexural.FlexuralSectionStatus == EnumCompoundBendingStatus.FullyCompressedOnBottom
                        || results.Design.Sls.PositiveFlexural.FlexuralSectionStatus == EnumCompoundBendingStatus.FullyOnTension ? -1 : 1);
                    epsilonCTop = geometry.Thickness.Meters / 2;
                    epsilonCBot = geometry.Thickness.Meters / 2 - results.Design.Sls.PositiveFlexural.X.Meters;
                    epsilonCC = results.Design.Sls.PositiveFlexural.SigmaConcreteMax.Megapascals;
                    sigmaCBot = results.Design.Sls.PositiveFlexural.SigmaConcreteMin.Megapascals;
                }
                else
                {
                    // In the negative SLS case SigmaS1 feeds epsilonBot and SigmaS2 feeds
                    // epsilonTop, the reverse of the positive case.
                    epsilonBot = results.Design.Sls.NegativeFlexural.SigmaS1.Megapascals / results.Design.Sls.NegativeFlexural.AlphaE * (results.Design.Sls.NegativeFlexural.FlexuralSectionStatus == EnumCompoundBendingStatus.SimpleCompressed
                        || results.Design.Sls.NegativeFlexural.FlexuralSectionStatus == EnumCompoundBendingStatus.FullyOnTension ? -1 : 1);
                    epsilonTop = results.Design.Sls.NegativeFlexural.SigmaS2.Megapascals / results.Design.Sls.NegativeFlexural.AlphaE * (results.Design.Sls.NegativeFlexural.FlexuralSectionStatus == EnumCompoundBendingStatus.FullyCompressedOnBottom
                        || results.Design.Sls.NegativeFlexural.FlexuralSectionStatus == EnumCompoundBendingStatus.FullyOnTension ? -1 : 1);
                    epsilonCTop = -geometry.Thickness.Meters / 2;
                    epsilonCBot = -geometry.Thickness.Meters / 2 + results.Design.Sls.NegativeFlexural.X.Meters;
                    epsilonCC = results.Design.Sls.NegativeFlexural.SigmaConcreteMax.Megapascals;
                    sigmaCBot = results.Design.Sls.NegativeFlexural.SigmaConcreteMin.Megapascals;
                }

            }

            // sigmaCBot is not part of this check.
            if (double.IsNaN(epsilonSBot) || double.IsNaN(epsilonSTop) || double.IsNaN(epsilonTop) || double.IsNaN(epsilonBot) || double.IsNaN(epsilonCTop) || double.IsNaN(epsilonCBot) || double.IsNaN(epsilonCC))
            {
                return retour;
            }
            // The first bar goes from zero to epsilonTop at the lower steel level (epsilonSBot),
            // and the second from zero to epsilonBot at the upper steel level. The NaN points
            // split the line so the two bars and the concrete outline are not joined.
            retour.DataPointValues.Add(new DataPoint(0, epsilonSBot));
            retour.DataPointValues.Add(new DataPoint(epsilonTop, epsilonSBot));
            retour.DataPointValues.Add(new DataPoint(double.NaN, epsilonSBot));
            retour.DataPointValues.Add(new DataPoint(0, epsilonSTop));
            retour.DataPointValues.Add(new DataPoint(epsilonBot, epsilonSTop));
            retour.DataPointValues.Add(new DataPoint(double.NaN, epsilonSTop));
            // The concrete outline starts at zero on the face, goes out to epsilonCC, runs to
            // sigmaCBot at the end of the compressed height, and returns to zero there.
            retour.DataPointValues.Add(new DataPoint(0, epsilonCTop));
            retour.DataPointValues.Add(new DataPoint(epsilonCC, epsilonCTop));
            retour.DataPointValues.Add(new DataPoint(sigmaCBot, epsilonCBot));
            retour.DataPointValues.Add(new DataPoint(0, epsilonCBot));



            // The range always includes zero and covers epsilonCC and both steel values, but not
            // sigmaCBot.
            double xMax = Math.Max(0, Math.Max(Math.Max(epsilonCC, epsilonTop), epsilonBot));
            double xMin = Math.Min(0, Math.Min(Math.Min(epsilonCC, epsilonTop), epsilonBot));

            // Each bound is pushed 10% further from zero; e.g. xMax 3.5 and xMin -10 give an axis
            // from -11 to 3.85.
            chartModel.GraphXMaxValue = xMax + 0.1 * xMax;
            chartModel.GraphXMinValue = xMin + 0.1 * xMin;

            return retour;
        }

        #endregion

        #region --------------public methods--------------

        /// <summary>
        /// Mirrors Update: after the base refresh it raises the two computed chart properties and
        /// ShowDetails without rebuilding any chart.
        /// </summary>
        public override void Refresh()
        {
            base.Refresh();
            RaisePropertyChanged(nameof(StrainChart));
            RaisePropertyChanged(nameof(AsideDraw));
            RaisePropertyChanged(nameof(ShowDetails));
        }

        #endregion
    }
}
