/*
 * A WPF user control that presents a value with caption texts, two-way Text, undo and redo
 * commands and three row heights, and adds validation and read-only state. When DataFormat or
 * UnitSystem changes, a callback builds the unit string from the current pair through
 * DataFormatToStringConverter. It stores the result in two string dependency properties, UnitLabel
 * with square brackets and UnitLabelWithoutBrackets without, so markup binds to them instead of
 * being written to directly. IsValid, ErrorMessage and IsReadOnly are only held here; this class
 * computes none of them, so whoever binds them decides their values.
 */
using SydeNo.ModelUtils;
using GalaSoft.MvvmLight.Command;
using System.Windows;
using System.Windows.Controls;

using ViewModels.Shared;

using DataFormater = Providers.DataFormater;

namespace GardeLia
{
    public partial class ValidatableDataLabel : UserControl
    {
        #region Dependency Properties

        public static readonly DependencyProperty DataBaseLineTextProperty = DependencyProperty.Register(nameof(DataBaseLineText), typeof(string), typeof(ValidatableDataLabel), new PropertyMetadata(""));
        public static readonly DependencyProperty DataSubscriptTextProperty = DependencyProperty.Register(nameof(DataSubscriptText), typeof(string), typeof(ValidatableDataLabel), new PropertyMetadata(""));
        /// <summary>
        /// Registered under the literal name "Unit" with no CLR wrapper, so it is reached only
        /// through UnitProperty, and neither unit callback reads it.
        /// </summary>
        public static readonly DependencyProperty UnitProperty = DependencyProperty.Register("Unit", typeof(string), typeof(ValidatableDataLabel), new PropertyMetadata(""));
        /// <summary>
        /// BindsTwoWayByDefault makes a plain binding on Text push edits back to its source without
        /// Mode=TwoWay being written.
        /// </summary>
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register(nameof(Text), typeof(string), typeof(ValidatableDataLabel), new FrameworkPropertyMetadata("") { BindsTwoWayByDefault = true });
        /// <summary>
        /// Both commands have no metadata, so they stay null until assigned or bound.
        /// </summary>
        public static readonly DependencyProperty HandleUndoProperty = DependencyProperty.Register(nameof(HandleUndo), typeof(RelayCommand), typeof(ValidatableDataLabel));
        public static readonly DependencyProperty HandleRedoProperty = DependencyProperty.Register(nameof(HandleRedo), typeof(RelayCommand), typeof(ValidatableDataLabel));
        /// <summary>
        /// Reads DataFormat and the new UnitSystem and writes both unit strings, passing the same
        /// pair to both converter calls. For example, if the converter returned m/s, UnitLabel
        /// would become [m/s] and UnitLabelWithoutBrackets m/s.
        /// </summary>
        public static readonly DependencyProperty UnitSystemProperty = DependencyProperty.Register(nameof(UnitSystem), typeof(EnumUnitSystem), typeof(ValidatableDataLabel),
            new PropertyMetadata((dpo, dpce) =>
            {
                var vdl = (ValidatableDataLabel)dpo;
                var dataFormat = vdl.DataFormat;

                // The brackets are added here, not by the converter; if the converter returned
                // null, interpolation would write it as empty and UnitLabel would read "[]", while
                // UnitLabelWithoutBrackets would be null.
                vdl.UnitLabel = $"[{DataFormatToStringConverter.Convert(dataFormat, vdl.UnitSystem)}]";
                vdl.UnitLabelWithoutBrackets = DataFormatToStringConverter.Convert(dataFormat, vdl.UnitSystem);
            }));
        /// <summary>
        /// Mirrors the UnitSystem callback, so either change refreshes both strings from the
        /// current pair and the order the two are set in does not matter. WPF calls it only on a
        /// real change, so while both keep their enum zero-value defaults, the unit strings stay
        /// null.
        /// </summary>
        public static readonly DependencyProperty DataFormatProperty = DependencyProperty.Register(nameof(DataFormat), typeof(DataFormater.EnumDataFormat), typeof(ValidatableDataLabel),
            new PropertyMetadata((dpo, dpce) =>
            {
                var vdl = (ValidatableDataLabel)dpo;
                var unitSystem = vdl.UnitSystem;

                vdl.UnitLabel = $"[{DataFormatToStringConverter.Convert(vdl.DataFormat, unitSystem)}]";
                vdl.UnitLabelWithoutBrackets = DataFormatToStringConverter.Convert(vdl.DataFormat, unitSystem);
            }));
        /// <summary>
        /// All three heights default to one star; if they size rows of one Grid, values of 1*, 1*
        /// and 2* would give a quarter, a quarter and a half of the height.
        /// </summary>
        public static readonly DependencyProperty HeightLabelProperty = DependencyProperty.Register(nameof(HeightLabel), typeof(GridLength), typeof(ValidatableDataLabel), new PropertyMetadata(new GridLength(1, GridUnitType.Star)));
        public static readonly DependencyProperty HeightUnitProperty = DependencyProperty.Register(nameof(HeightUnit), typeof(GridLength), typeof(ValidatableDataLabel), new PropertyMetadata(new GridLength(1, GridUnitType.Star)));
        public static readonly DependencyProperty HeightTextProperty = DependencyProperty.Register(nameof(HeightText), typeof(GridLength), typeof(ValidatableDataLabel), new PropertyMetadata(new GridLength(1, GridUnitType.Star)));
        /// <summary>
        /// IsValid starts true and ErrorMessage null, so a new control shows no error state until a
        /// caller sets them. Plain PropertyMetadata means these, like IsReadOnly, bind one-way
        /// unless the binding asks for two-way.
        /// </summary>
        public static readonly DependencyProperty IsValidProperty = DependencyProperty.Register(nameof(IsValid), typeof(bool), typeof(ValidatableDataLabel), new PropertyMetadata(true));
        public static readonly DependencyProperty ErrorMessageProperty = DependencyProperty.Register(nameof(ErrorMessage), typeof(string), typeof(ValidatableDataLabel), new PropertyMetadata(null));
        /// <summary>
        /// Both unit strings start null and have public setters, so a binding or an assignment can
        /// overwrite them, but the next DataFormat or UnitSystem change replaces that value again.
        /// </summary>
        public static readonly DependencyProperty UnitLabelProperty = DependencyProperty.Register(nameof(UnitLabel), typeof(string), typeof(ValidatableDataLabel), new PropertyMetadata(null));
        public static readonly DependencyProperty UnitLabelWithoutBracketsProperty = DependencyProperty.Register(nameof(UnitLabelWithoutBrackets), typeof(string), typeof(ValidatableDataLabel), new PropertyMetadata(null));
        /// <summary>
        /// Defaults to false, so the control starts out not read-only until a caller sets this.
        /// </summary>
        public static readonly DependencyProperty IsReadOnlyProperty = DependencyProperty.Register(nameof(IsReadOnly), typeof(bool), typeof(ValidatableDataLabel), new PropertyMetadata(false));


        /// <summary>
        /// Category only groups these wrappers in a designer's property grid and has no run-time
        /// effect.
        /// </summary>
        [System.ComponentModel.Category("Custom Properties")]
        public string UnitLabelWithoutBrackets {
            get { return (string)GetValue(ValidatableDataLabel.UnitLabelWithoutBracketsProperty); }
            set { SetValue(ValidatableDataLabel.UnitLabelWithoutBracketsProperty, value); }
        }

        [System.ComponentModel.Category("Custom Properties")]
        public string UnitLabel {
            get { return (string)GetValue(ValidatableDataLabel.UnitLabelProperty); }
            set { SetValue(ValidatableDataLabel.UnitLabelProperty, value); }
        }

        [System.ComponentModel.Category("Custom Properties")]
        public RelayCommand HandleUndo {
            get { return (RelayCommand)GetValue(ValidatableDataLabel.HandleUndoProperty); }
            set { SetValue(ValidatableDataLabel.HandleUndoProperty, value); }
        }

        [System.ComponentModel.Category("Custom Properties")]
        public RelayCommand HandleRedo {
            get { return (RelayCommand)GetValue(ValidatableDataLabel.HandleRedoProperty); }
            set { SetValue(ValidatableDataLabel.HandleRedoProperty, value); }
        }

        [System.ComponentModel.Category("Custom Properties")]
        public string DataBaseLineText {
            get { return (string)GetValue(ValidatableDataLabel.DataBaseLineTextProperty); }
            set { SetValue(ValidatableDataLabel.DataBaseLineTextProperty, value); }
        }

        [System.ComponentModel.Category("Custom Properties")]
        public string DataSubscriptText {
            get { return (string)GetValue(ValidatableDataLabel.DataSubscriptTextProperty); }
            set { SetValue(ValidatableDataLabel.DataSubscriptTextProperty, value); }
        }

        [System.ComponentModel.Category("Custom Properties")]
        public string Text {
            get { return (string)GetValue(ValidatableDataLabel.TextProperty); }
            set { SetValue(ValidatableDataLabel.TextProperty, value); }
        }

        [System.ComponentModel.Category("Custom Properties")]
        public EnumUnitSystem UnitSystem {
            get { return (EnumUnitSystem)GetValue(ValidatableDataLabel.UnitSystemProperty); }
            set { SetValue(ValidatableDataLabel.UnitSystemProperty, value); }
        }

        [System.ComponentModel.Category("Custom Properties")]
        public DataFormater.EnumDataFormat DataFormat {
            get { return (DataFormater.EnumDataFormat)GetValue(ValidatableDataLabel.DataFormatProperty); }
            set { SetValue(ValidatableDataLabel.DataFormatProperty, value); }
        }

        [System.ComponentModel.Category("Custom Properties")]
        public GridLength HeightLabel {
            get { return (GridLength)GetValue(ValidatableDataLabel.HeightLabelProperty); }
            set { SetValue(ValidatableDataLabel.HeightLabelProperty, value); }
        }

        [System.ComponentModel.Category("Custom Properties")]
        public GridLength HeightUnit {
            get { return (GridLength)GetValue(ValidatableDataLabel.HeightUnitProperty); }
            set { SetValue(ValidatableDataLabel.HeightUnitProperty, value); }
        }

        [System.ComponentModel.Category("Custom Properties")]
        public GridLength HeightText {
            get { return (GridLength)GetValue(ValidatableDataLabel.HeightTextProperty); }
            set { SetValue(ValidatableDataLabel.HeightTextProperty, value); }
        }

        [System.ComponentModel.Category("Custom Properties")]
        public bool IsValid {
            get { return (bool)GetValue(IsValidProperty); }
            set { SetValue(IsValidProperty, value); }
        }

        [System.ComponentModel.Category("Custom Properties")]
        public string ErrorMessage {
            get { return (string)GetValue(ErrorMessageProperty); }
            set { SetValue(ErrorMessageProperty, value); }
        }
        [System.ComponentModel.Category("Custom Properties")]
        public bool IsReadOnly {
            get { return (bool)GetValue(IsReadOnlyProperty); }
            set { SetValue(IsReadOnlyProperty, value); }
        }

        #endregion

        #region Properties


        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ValidatableDataLabel"/> class.
        /// </summary>
        public ValidatableDataLabel() {
            // Loads the markup that binds to these properties; the unit strings stay null until
            // DataFormat or UnitSystem first changes.
            InitializeComponent();
        }
        #endregion
    }
}
