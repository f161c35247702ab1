/*
 * A WPF user control that presents a value with caption texts, two-way Text, undo and redo
 * commands, three row heights, and visibility and font weight settings for a text box and a result
 * label. A change to DataFormat or UnitSystem rebuilds the unit string from both current values
 * through DataFormatToStringConverter. It wraps the result in square brackets and writes it
 * straight into the Text of the UnitLabel element. The other properties only store values for
 * markup to bind to; nothing in this class switches between the text box and the label, so callers
 * set both visibilities themselves.
 */
using SydeNo.ModelUtils;
using GalaSoft.MvvmLight.Command;
using System.Windows;
using System.Windows.Controls;
using ViewModels.Shared;
using DataFormater = Providers.DataFormater;

namespace GardeLia
{
    public partial class VerticalDataLabel : UserControl
    {
        #region Dependency Properties

        public static readonly DependencyProperty DataBaseLineTextProperty = DependencyProperty.Register(nameof(DataBaseLineText), typeof(string), typeof(VerticalDataLabel), new PropertyMetadata(""));
        public static readonly DependencyProperty DataSubscriptTextProperty = DependencyProperty.Register(nameof(DataSubscriptText), typeof(string), typeof(VerticalDataLabel), new PropertyMetadata(""));
        /// <summary>
        /// Registered as the literal name "Unit" with no CLR wrapper, so it is reached only through
        /// UnitProperty and is not used to build the bracketed unit text.
        /// </summary>
        public static readonly DependencyProperty UnitProperty = DependencyProperty.Register("Unit", typeof(string), typeof(VerticalDataLabel), new PropertyMetadata(""));
        /// <summary>
        /// BindsTwoWayByDefault lets a plain binding on Text write edits back to its source without
        /// Mode=TwoWay.
        /// </summary>
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register(nameof(Text), typeof(string), typeof(VerticalDataLabel), new FrameworkPropertyMetadata("") { BindsTwoWayByDefault = true });
        /// <summary>
        /// No metadata, so both commands remain null until assigned or bound.
        /// </summary>
        public static readonly DependencyProperty HandleUndoProperty = DependencyProperty.Register(nameof(HandleUndo), typeof(RelayCommand), typeof(VerticalDataLabel));
        public static readonly DependencyProperty HandleRedoProperty = DependencyProperty.Register(nameof(HandleRedo), typeof(RelayCommand), typeof(VerticalDataLabel));
        /// <summary>
        /// Reads both DataFormat and UnitSystem, so the order they are set in does not matter; for
        /// example, a converter result of m/s becomes [m/s]. WPF runs the callback only on a real
        /// change, and the start value is the enum's zero value, so setting that value leaves
        /// UnitLabel with whatever Text its markup holds.
        /// </summary>
        public static readonly DependencyProperty UnitSystemProperty = DependencyProperty.Register(nameof(UnitSystem), typeof(EnumUnitSystem), typeof(VerticalDataLabel), 
            new PropertyMetadata((dpo, dpce) =>
            {
                ((VerticalDataLabel)dpo).UnitLabel.Text = $"[{DataFormatToStringConverter.Convert(((VerticalDataLabel)dpo).DataFormat, ((VerticalDataLabel)dpo).UnitSystem)}]";
            }));
        /// <summary>
        /// Same body as the UnitSystem callback, so a format change alone also refreshes UnitLabel
        /// with the current UnitSystem.
        /// </summary>
        public static readonly DependencyProperty DataFormatProperty = DependencyProperty.Register(nameof(DataFormat), typeof(DataFormater.EnumDataFormat), typeof(VerticalDataLabel),
            new PropertyMetadata((dpo, dpce) =>
            {
                ((VerticalDataLabel)dpo).UnitLabel.Text = $"[{DataFormatToStringConverter.Convert(((VerticalDataLabel)dpo).DataFormat, ((VerticalDataLabel)dpo).UnitSystem)}]";
            }));
        /// <summary>
        /// Each height defaults to one star; if they size rows of one Grid, the defaults split the
        /// height into thirds.
        /// </summary>
        public static readonly DependencyProperty HeightLabelProperty = DependencyProperty.Register(nameof(HeightLabel), typeof(GridLength), typeof(VerticalDataLabel), new PropertyMetadata(new GridLength(1, GridUnitType.Star)));
        public static readonly DependencyProperty HeightUnitProperty = DependencyProperty.Register(nameof(HeightUnit), typeof(GridLength), typeof(VerticalDataLabel), new PropertyMetadata(new GridLength(1, GridUnitType.Star)));
        public static readonly DependencyProperty HeightTextProperty = DependencyProperty.Register(nameof(HeightText), typeof(GridLength), typeof(VerticalDataLabel), new PropertyMetadata(new GridLength(1, GridUnitType.Star)));

        /// <summary>
        /// TextBoxVisibility starts Visible and LabelVisibility Hidden. An element bound to Hidden
        /// keeps its layout space, unlike Collapsed, so swapping the two values need not move the
        /// surrounding layout.
        /// </summary>
        public static readonly DependencyProperty TextBoxVisibilityProperty = DependencyProperty.Register(nameof(TextBoxVisibility), typeof(Visibility), typeof(VerticalDataLabel), new PropertyMetadata(Visibility.Visible));
        public static readonly DependencyProperty LabelVisibilityProperty = DependencyProperty.Register(nameof(LabelVisibility), typeof(Visibility), typeof(VerticalDataLabel), new PropertyMetadata(Visibility.Hidden));
        /// <summary>
        /// Starts at default(FontWeight), the struct's default value rather than a named weight
        /// chosen here, so assign a weight such as FontWeights.Bold when the result label should
        /// stand out.
        /// </summary>
        public static readonly DependencyProperty LabelResultFontWeightProperty = DependencyProperty.Register(nameof(LabelResultFontWeight), typeof(FontWeight), typeof(VerticalDataLabel), new PropertyMetadata(default(FontWeight)));



        /// <summary>
        /// Category only groups these wrappers in a designer's property grid and has no run-time
        /// effect.
        /// </summary>
        [System.ComponentModel.Category("Custom Properties")]
        public RelayCommand HandleUndo {
            get { return (RelayCommand)GetValue(VerticalDataLabel.HandleUndoProperty); }
            set { SetValue(VerticalDataLabel.HandleUndoProperty, value); }
        }

        [System.ComponentModel.Category("Custom Properties")]
        public RelayCommand HandleRedo {
            get { return (RelayCommand)GetValue(VerticalDataLabel.HandleRedoProperty); }
            set { SetValue(VerticalDataLabel.HandleRedoProperty, value); }
        }

        [System.ComponentModel.Category("Custom Properties")]
        public string DataBaseLineText {
            get { return (string)GetValue(VerticalDataLabel.DataBaseLineTextProperty); }
            set { SetValue(VerticalDataLabel.DataBaseLineTextProperty, value); }
        }

        [System.ComponentModel.Category("Custom Properties")]
        public string DataSubscriptText {
            get { return (string)GetValue(VerticalDataLabel.DataSubscriptTextProperty); }
            set { SetValue(VerticalDataLabel.DataSubscriptTextProperty, value); }
        }

        [System.ComponentModel.Category("Custom Properties")]
        public string Text {
            get { return (string)GetValue(VerticalDataLabel.TextProperty); }
            set { SetValue(VerticalDataLabel.TextProperty, value); }
        }

        [System.ComponentModel.Category("Custom Properties")]
        public EnumUnitSystem UnitSystem {
            get { return (EnumUnitSystem)GetValue(VerticalDataLabel.UnitSystemProperty); }
            set { SetValue(VerticalDataLabel.UnitSystemProperty, value); }
        }

        [System.ComponentModel.Category("Custom Properties")]
        public DataFormater.EnumDataFormat DataFormat {
            get { return (DataFormater.EnumDataFormat)GetValue(VerticalDataLabel.DataFormatProperty); }
            set { SetValue(VerticalDataLabel.DataFormatProperty, value); }
        }

        [System.ComponentModel.Category("Custom Properties")]
        public GridLength HeightLabel {
            get { return (GridLength)GetValue(VerticalDataLabel.HeightLabelProperty); }
            set { SetValue(VerticalDataLabel.HeightLabelProperty, value); }
        }

        [System.ComponentModel.Category("Custom Properties")]
        public GridLength HeightUnit {
            get { return (GridLength)GetValue(VerticalDataLabel.HeightUnitProperty); }
            set { SetValue(VerticalDataLabel.HeightUnitProperty, value); }
        }

        [System.ComponentModel.Category("Custom Properties")]
        public GridLength HeightText {
            get { return (GridLength)GetValue(VerticalDataLabel.HeightTextProperty); }
            set { SetValue(VerticalDataLabel.HeightTextProperty, value); }
        }

        /// <summary>
        /// These three wrappers have no Category attribute, so a property grid lists them outside
        /// the Custom Properties group.
        /// </summary>
        public Visibility TextBoxVisibility {
            get { return (Visibility)GetValue(VerticalDataLabel.TextBoxVisibilityProperty); }
            set { SetValue(VerticalDataLabel.TextBoxVisibilityProperty, value); }
        }
        public Visibility LabelVisibility {
            get { return (Visibility)GetValue(VerticalDataLabel.LabelVisibilityProperty); }
            set { SetValue(VerticalDataLabel.LabelVisibilityProperty, value); }
        }
        public FontWeight LabelResultFontWeight {
            get { return (FontWeight)GetValue(VerticalDataLabel.LabelResultFontWeightProperty); }
            set { SetValue(VerticalDataLabel.LabelResultFontWeightProperty, value); }
        }

        #endregion


        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="VerticalDataLabel"/> class.
        /// </summary>
        public VerticalDataLabel() {
            // Loads the markup and assigns the UnitLabel element that the DataFormat and
            // UnitSystem callbacks write to.
            InitializeComponent();
        }
        #endregion
    }
}
