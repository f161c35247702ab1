/*
 * A WPF user control that shows one labelled value: base-line text with a subscript, an editable
 * text, a unit label, a validity flag with an error message, and undo/redo commands. Each setting
 * is a dependency property backed by a plain CLR wrapper. The two unit labels are derived rather
 * than set. Whenever UnitSystem or DataFormat changes, a callback reads both current values and
 * passes them to DataFormatToStringConverter.Convert. Three GridLength properties size the label,
 * text and unit parts, and each defaults to one star so they share space equally.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using GalaSoft.MvvmLight.Command;
using DataFormater = Providers.DataFormater;
using SydeNo.ModelUtils;
using ViewModels.Shared;

namespace GardeLia
{
    /// <summary>
    /// Interaction logic for HorizontalValidatableDataLabel.xaml
    /// </summary>
    public partial class HorizontalValidatableDataLabel : UserControl
    {
        /// <summary>
        /// The default is an empty string, so a label that never sets this shows nothing rather
        /// than null.
        /// </summary>
        public static readonly DependencyProperty DataBaseLineTextProperty =
            DependencyProperty.Register(nameof(DataBaseLineText), typeof(string), typeof(HorizontalValidatableDataLabel), new PropertyMetadata(""));

        public static readonly DependencyProperty DataSubscriptTextProperty =
            DependencyProperty.Register(nameof(DataSubscriptText), typeof(string), typeof(HorizontalValidatableDataLabel), new PropertyMetadata(""));

        public static readonly DependencyProperty UnitProperty =
            DependencyProperty.Register("Unit", typeof(string), typeof(HorizontalValidatableDataLabel), new PropertyMetadata(""));

        /// <summary>
        /// BindsTwoWayByDefault makes a plain binding on Text write edits back to the source
        /// without declaring Mode=TwoWay. The other string properties bind one way by default.
        /// </summary>
        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register(
                nameof(Text),
                typeof(string),
                typeof(HorizontalValidatableDataLabel),
                new FrameworkPropertyMetadata("") { BindsTwoWayByDefault = true });

        /// <summary>
        /// No metadata is given, so HandleUndo and HandleRedo default to null until a command is
        /// bound.
        /// </summary>
        public static readonly DependencyProperty HandleUndoProperty =
            DependencyProperty.Register(nameof(HandleUndo), typeof(RelayCommand), typeof(HorizontalValidatableDataLabel));

        public static readonly DependencyProperty HandleRedoProperty =
            DependencyProperty.Register(nameof(HandleRedo), typeof(RelayCommand), typeof(HorizontalValidatableDataLabel));

        /// <summary>
        /// Specifies the unit system in which the unit is displayed.
        /// </summary>
        public static readonly DependencyProperty UnitSystemProperty =
         DependencyProperty.Register(
             nameof(UnitSystem),
             typeof(EnumUnitSystem),
             typeof(HorizontalValidatableDataLabel),
             new PropertyMetadata(
                 (dpo, dpce) =>
                 {
                     // The cast assumes the changed object is this control. The ! only silences
                     // the nullable warning, so any other object would make hvdl null and fail on
                     // the next line.
                     var hvdl = (dpo as HorizontalValidatableDataLabel)!;
                     // Both current values are read, so changing either property gives a label
                     // that reflects the pair. The ?? "" keeps UnitLabel non-null, while
                     // UnitLabelWithoutBrackets takes the raw result. If Convert returns null,
                     // UnitLabel becomes "" and UnitLabelWithoutBrackets becomes null.
                     hvdl.UnitLabel = DataFormatToStringConverter.Convert(hvdl.DataFormat, hvdl.UnitSystem) ?? "";
                     hvdl.UnitLabelWithoutBrackets = DataFormatToStringConverter.Convert(hvdl.DataFormat, hvdl.UnitSystem);
                 }));

        /// <summary>
        /// Specifies the data format of the underlying data. It is used to determine the unit label.
        /// </summary>
        public static readonly DependencyProperty DataFormatProperty =
            DependencyProperty.Register(
                nameof(DataFormat),
                typeof(DataFormater.EnumDataFormat),
                typeof(HorizontalValidatableDataLabel),
                new PropertyMetadata(
                    (dpo, dpce) =>
                    {
                        // This repeats the UnitSystem callback, so the two must be kept identical.
                        // WPF runs these callbacks only when the effective value changes. If
                        // neither property ever moves off its default, UnitLabel keeps its
                        // registered default of null instead of a converted label.
                        var hvdl = (dpo as HorizontalValidatableDataLabel)!;
                        hvdl.UnitLabel = DataFormatToStringConverter.Convert(hvdl.DataFormat, hvdl.UnitSystem) ?? "";
                        hvdl.UnitLabelWithoutBrackets = DataFormatToStringConverter.Convert(hvdl.DataFormat, hvdl.UnitSystem);
                    }));

        /// <summary>
        /// One star (GridLength(1, Star)) means equal proportional sharing. Setting WidthLabel to
        /// 2* with the others at 1* gives this part half of the available width.
        /// </summary>
        public static readonly DependencyProperty WidthLabelProperty =
            DependencyProperty.Register(
                nameof(WidthLabel),
                typeof(GridLength),
                typeof(HorizontalValidatableDataLabel),
                new PropertyMetadata(new GridLength(1, GridUnitType.Star)));

        public static readonly DependencyProperty WidthUnitProperty =
           DependencyProperty.Register(
               nameof(WidthUnit),
               typeof(GridLength),
               typeof(HorizontalValidatableDataLabel),
               new PropertyMetadata(new GridLength(1, GridUnitType.Star)));

        public static readonly DependencyProperty WidthTextProperty =
           DependencyProperty.Register(
               nameof(WidthText),
               typeof(GridLength),
               typeof(HorizontalValidatableDataLabel),
               new PropertyMetadata(new GridLength(1, GridUnitType.Star)));

        /// <summary>
        /// A new control counts as valid until a binding sets this to false. This avoids showing an
        /// error state before any check has run.
        /// </summary>
        public static readonly DependencyProperty IsValidProperty =
            DependencyProperty.Register(
                nameof(IsValid),
                typeof(bool),
                typeof(HorizontalValidatableDataLabel),
                new PropertyMetadata(true));

        /// <summary>
        /// A null default means no message exists until the owner supplies one.
        /// </summary>
        public static readonly DependencyProperty ErrorMessageProperty =
            DependencyProperty.Register(
                nameof(ErrorMessage),
                typeof(string),
                typeof(HorizontalValidatableDataLabel), new PropertyMetadata(null));

        /// <summary>
        /// UnitLabel is written by the UnitSystem and DataFormat callbacks. A value set directly is
        /// replaced the next time either of those inputs changes.
        /// </summary>
        public static readonly DependencyProperty UnitLabelProperty =
            DependencyProperty.Register(
                nameof(UnitLabel),
                typeof(string),
                typeof(HorizontalValidatableDataLabel), new PropertyMetadata(null));

        /// <summary>
        /// The ! on UnitLabelProperty only affects the compiler's null analysis and changes nothing
        /// at run time.
        /// </summary>
        public static readonly DependencyProperty UnitLabelWithoutBracketsProperty =
           DependencyProperty.Register(
               nameof(UnitLabelWithoutBrackets),
               typeof(string),
               typeof(HorizontalValidatableDataLabel), new PropertyMetadata(null));

        /// <summary>
        /// Defaults to false, so the text starts editable unless a consumer opts in.
        /// </summary>
        public static readonly DependencyProperty IsReadOnlyProperty = DependencyProperty.Register(
            nameof(IsReadOnly),
            typeof(bool),
            typeof(HorizontalValidatableDataLabel),
            new PropertyMetadata(false));

        public HorizontalValidatableDataLabel()
        {
            // InitializeComponent loads the markup-defined content. It must run before any code
            // touches the control's named elements.
            InitializeComponent();
        }

        /// <summary>
        /// The Category attribute groups these wrappers under "Custom Properties" in a designer
        /// property grid. It does not affect run-time behaviour.
        /// </summary>
        [System.ComponentModel.Category("Custom Properties")]
        public string UnitLabelWithoutBrackets
        {
            get { return (string)GetValue(UnitLabelWithoutBracketsProperty); }
            set { SetValue(UnitLabelWithoutBracketsProperty, value); }
        }

        [System.ComponentModel.Category("Custom Properties")]
        public string UnitLabel
        {
            // The ! on UnitLabelProperty only affects null analysis and has no run-time effect.
            get { return (string)GetValue(UnitLabelProperty!); }
            set { SetValue(UnitLabelProperty, value); }
        }

        [System.ComponentModel.Category("Custom Properties")]
        public RelayCommand HandleUndo
        {
            // The cast returns null when no command is bound, so callers must check before
            // executing it.
            get { return (RelayCommand)GetValue(HandleUndoProperty); }
            set { SetValue(HandleUndoProperty, value); }
        }

        [System.ComponentModel.Category("Custom Properties")]
        public RelayCommand HandleRedo
        {
            get { return (RelayCommand)GetValue(HandleRedoProperty); }
            set { SetValue(HandleRedoProperty, value); }
        }

        [System.ComponentModel.Category("Custom Properties")]
        public string DataBaseLineText
        {
            get => (string)this.GetValue(DataBaseLineTextProperty);
            set => SetValue(DataBaseLineTextProperty, value);
        }

        [System.ComponentModel.Category("Custom Properties")]
        public string DataSubscriptText
        {
            get => (string)GetValue(DataSubscriptTextProperty);
            set => SetValue(DataSubscriptTextProperty, value);
        }

        [System.ComponentModel.Category("Custom Properties")]
        public string Text
        {
            // The wrappers only forward to GetValue and SetValue. Bindings and styles change the
            // dependency property directly and bypass these accessors, so logic placed here would
            // not run for them.
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }

        [System.ComponentModel.Category("Custom Properties")]
        public EnumUnitSystem UnitSystem
        {
            get => (EnumUnitSystem)GetValue(UnitSystemProperty);
            set => SetValue(UnitSystemProperty, value);
        }

        [System.ComponentModel.Category("Custom Properties")]
        public DataFormater.EnumDataFormat DataFormat
        {
            // Setting DataFormat through this wrapper triggers the change callback that rebuilds
            // both unit labels.
            get => (DataFormater.EnumDataFormat)GetValue(DataFormatProperty);
            set => SetValue(DataFormatProperty, value);
        }

        [System.ComponentModel.Category("Custom Properties")]
        public GridLength WidthLabel
        {
            get { return (GridLength)GetValue(WidthLabelProperty); }
            set { SetValue(WidthLabelProperty, value); }
        }

        [System.ComponentModel.Category("Custom Properties")]
        public GridLength WidthUnit
        {
            get => (GridLength)GetValue(WidthUnitProperty);
            set => SetValue(WidthUnitProperty, value);
        }

        [System.ComponentModel.Category("Custom Properties")]
        public GridLength WidthText
        {
            get => (GridLength)GetValue(WidthTextProperty);
            set => SetValue(WidthTextProperty, value);
        }

        [System.ComponentModel.Category("Custom Properties")]
        public bool IsValid
        {
            // Unboxing to bool is safe here because the property is registered as bool with a bool
            // default.
            get => (bool)GetValue(IsValidProperty);
            set => SetValue(IsValidProperty, value);
        }

        [System.ComponentModel.Category("Custom Properties")]
        public string ErrorMessage
        {
            get { return (string)GetValue(ErrorMessageProperty); }
            set { SetValue(ErrorMessageProperty, value); }
        }

        [System.ComponentModel.Category("Custom Properties")]
        public bool IsReadOnly
        {
            get { return (bool)GetValue(IsReadOnlyProperty); }
            set { SetValue(IsReadOnlyProperty, value); }
        }
    }
}
