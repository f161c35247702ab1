/*
 * A WPF user control that presents a value with a caption, editable Text, an alignment, undo and
 * redo commands and three grid widths, all as dependency properties for bindings to read.
 * DataFormat and UnitSystem share one rule: when either one changes, the unit string is rebuilt
 * from the current value of both through DataFormatToStringConverter and written into the Content
 * of the UnitLabel element. Every other property only stores its value, and the constructor only
 * loads the markup.
 */
using SydeNo.ModelUtils;
using GalaSoft.MvvmLight.Command;
using System.Windows;
using System.Windows.Controls;

using ViewModels.Shared;

using DataFormater = Providers.DataFormater;

namespace GardeLia
{
    public partial class DataLabel : UserControl
    {
        #region Dependency Properties

        /// <summary>
        /// Both caption strings default to empty rather than null, so markup that reads them before
        /// any value is set gets an empty string.
        /// </summary>
        public static readonly DependencyProperty DataBaseLineTextProperty = DependencyProperty.Register(nameof(DataBaseLineText), typeof(string), typeof(DataLabel), new PropertyMetadata(""));
        public static readonly DependencyProperty DataSubscriptTextProperty = DependencyProperty.Register(nameof(DataSubscriptText), typeof(string), typeof(DataLabel), new PropertyMetadata(""));
        /// <summary>
        /// Registered under the literal name "Unit" with no CLR property below, so it is reached
        /// only through UnitProperty with GetValue, SetValue or a binding, and it plays no part in
        /// the unit text the callbacks build.
        /// </summary>
        public static readonly DependencyProperty UnitProperty = DependencyProperty.Register("Unit", typeof(string), typeof(DataLabel), new PropertyMetadata(""));
        /// <summary>
        /// BindsTwoWayByDefault makes a plain {Binding Path} on Text write edits back to the source
        /// without Mode=TwoWay being written; DataTextAlignment below does the same and defaults to
        /// Right.
        /// </summary>
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register(nameof(Text), typeof(string), typeof(DataLabel), new FrameworkPropertyMetadata("") { BindsTwoWayByDefault = true });
        public static readonly DependencyProperty DataTextAlignmentProperty = DependencyProperty.Register(nameof(DataTextAlignment), typeof(TextAlignment), typeof(DataLabel), new FrameworkPropertyMetadata(TextAlignment.Right) { BindsTwoWayByDefault = true });
        /// <summary>
        /// No metadata is given, so both commands stay null until a caller assigns or binds them.
        /// </summary>
        public static readonly DependencyProperty HandleUndoProperty = DependencyProperty.Register(nameof(HandleUndo), typeof(RelayCommand), typeof(DataLabel));
        public static readonly DependencyProperty HandleRedoProperty = DependencyProperty.Register(nameof(HandleRedo), typeof(RelayCommand), typeof(DataLabel));
        /// <summary>
        /// The callback rebuilds the unit text from both properties, so setting them in either
        /// order ends with the same Content. WPF runs it only on a real change, and with no default
        /// given the start value is the enum's zero value, so assigning that same value never fires
        /// it and UnitLabel keeps the Content its markup gave it.
        /// </summary>
        public static readonly DependencyProperty UnitSystemProperty = DependencyProperty.Register(nameof(UnitSystem), typeof(EnumUnitSystem), typeof(DataLabel), 
            new PropertyMetadata((dpo, dpce) => 
            {
                ((DataLabel)dpo).UnitLabel.Content = DataFormatToStringConverter.Convert(((DataLabel)dpo).DataFormat, ((DataLabel)dpo).UnitSystem);
            }));
        /// <summary>
        /// Same body as the UnitSystem callback, so a format change alone also refreshes UnitLabel
        /// using the current UnitSystem.
        /// </summary>
        public static readonly DependencyProperty DataFormatProperty = DependencyProperty.Register(nameof(DataFormat), typeof(DataFormater.EnumDataFormat), typeof(DataLabel),
            new PropertyMetadata((dpo, dpce) =>
            {
                ((DataLabel)dpo).UnitLabel.Content = DataFormatToStringConverter.Convert(((DataLabel)dpo).DataFormat, ((DataLabel)dpo).UnitSystem);
            }));

        /// <summary>
        /// Each width defaults to one star. If all three size columns of one Grid, the defaults
        /// give equal thirds; setting WidthText to 2* would give the text half and the other two a
        /// quarter each.
        /// </summary>
        public static readonly DependencyProperty WidthLabelProperty = DependencyProperty.Register(nameof(WidthLabel), typeof(GridLength), typeof(DataLabel), new PropertyMetadata(new GridLength(1, GridUnitType.Star)));
        public static readonly DependencyProperty WidthTextProperty = DependencyProperty.Register(nameof(WidthText), typeof(GridLength), typeof(DataLabel), new PropertyMetadata(new GridLength(1, GridUnitType.Star)));
        public static readonly DependencyProperty WidthUnitProperty = DependencyProperty.Register(nameof(WidthUnit), typeof(GridLength), typeof(DataLabel), new PropertyMetadata(new GridLength(1, GridUnitType.Star)));


        /// <summary>
        /// Category only groups these wrappers under one heading in a designer's property grid and
        /// changes nothing at run time.
        /// </summary>
        [System.ComponentModel.Category("Custom Properties")]
        public RelayCommand HandleUndo {
            get { return (RelayCommand)GetValue(DataLabel.HandleUndoProperty); }
            set { SetValue(DataLabel.HandleUndoProperty, value); }
        }

        [System.ComponentModel.Category("Custom Properties")]
        public RelayCommand HandleRedo {
            get { return (RelayCommand)GetValue(DataLabel.HandleRedoProperty); }
            set { SetValue(DataLabel.HandleRedoProperty, value); }
        }

        [System.ComponentModel.Category("Custom Properties")]
        public string DataBaseLineText {
            get { return (string)GetValue(DataLabel.DataBaseLineTextProperty); }
            set { SetValue(DataLabel.DataBaseLineTextProperty, value); }
        }

        [System.ComponentModel.Category("Custom Properties")]
        public string DataSubscriptText {
            get { return (string)GetValue(DataLabel.DataSubscriptTextProperty); }
            set { SetValue(DataLabel.DataSubscriptTextProperty, value); }
        }

        [System.ComponentModel.Category("Custom Properties")]
        public string Text {
            get { return (string)GetValue(DataLabel.TextProperty); }
            set { SetValue(DataLabel.TextProperty, value); }
        }

        [System.ComponentModel.Category("Custom Properties")]
        public TextAlignment DataTextAlignment {
            get { return (TextAlignment)GetValue(DataLabel.DataTextAlignmentProperty); }
            set { SetValue(DataLabel.DataTextAlignmentProperty, value); }
        }

        [System.ComponentModel.Category("Custom Properties")]
        public EnumUnitSystem UnitSystem {
            get { return (EnumUnitSystem)GetValue(DataLabel.UnitSystemProperty); }
            set { SetValue(DataLabel.UnitSystemProperty, value); }
        }

        [System.ComponentModel.Category("Custom Properties")]
        public DataFormater.EnumDataFormat DataFormat {
            get { return (DataFormater.EnumDataFormat)GetValue(DataLabel.DataFormatProperty); }
            set { SetValue(DataLabel.DataFormatProperty, value); }
        }

        [System.ComponentModel.Category("Custom Properties")]
        public GridLength WidthLabel {
            get { return (GridLength)GetValue(DataLabel.WidthLabelProperty); }
            set { SetValue(DataLabel.WidthLabelProperty, value); }
        }

        [System.ComponentModel.Category("Custom Properties")]
        public GridLength WidthText {
            get { return (GridLength)GetValue(DataLabel.WidthTextProperty); }
            set { SetValue(DataLabel.WidthTextProperty, value); }
        }

        [System.ComponentModel.Category("Custom Properties")]
        public GridLength WidthUnit {
            get { return (GridLength)GetValue(DataLabel.WidthUnitProperty); }
            set { SetValue(DataLabel.WidthUnitProperty, value); }
        }
        #endregion


        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DataLabel"/> class.
        /// </summary>
        public DataLabel() {
            // Loads the markup and assigns named elements such as UnitLabel, which the DataFormat
            // and UnitSystem callbacks write to.
            InitializeComponent();
        }

        #endregion
    }
}
