/*
 * Builds a WPF tooltip whose content is a grid: a title row holding the name, then name, value and
 * unit triples placed two per row. The tooltip and its grid are created together on first access
 * to either CommonToolTip or the content grid. Each AddValue call places its triple in the left or
 * right half of the current row, alternating between the two. The row advances after each
 * right-hand entry.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace SydeNo.InteractiveDrawing.Utils
{
    public class DrawingToolTip
    {
        private string _name;
        private ToolTip _internalCommonToolTip;
        private Grid _internalToolTipContent;
        /// <summary>
        /// Row 0 holds the title, so value rows start at 1.
        /// </summary>
        private int _currentRow = 1;
        /// <summary>
        /// True when the next triple goes into columns 0 to 2, false when it goes into columns 3 to
        /// 5.
        /// </summary>
        private bool _isFirstColumn = true;

        public DrawingToolTip(string name)
        {
            _name = name;
        }

        public ToolTip CommonToolTip
        {
            get
            {
                if (_internalCommonToolTip == null) SetToolTip();
                return _internalCommonToolTip;
            }
        }

        private Grid ToolTipContent { get
            {
                if (_internalToolTipContent == null) SetToolTip();
                return _internalToolTipContent;
            }
        }

        private void SetToolTip()
        {
            _internalCommonToolTip = new ToolTip();
            _internalToolTipContent = new Grid();
            _internalToolTipContent.ColumnDefinitions.Add(new ColumnDefinition() { Width = GridLength.Auto });
            _internalToolTipContent.ColumnDefinitions.Add(new ColumnDefinition() { Width = GridLength.Auto });
            _internalToolTipContent.ColumnDefinitions.Add(new ColumnDefinition() { Width = GridLength.Auto });
            // The ToolTipContent getter does not call SetToolTip again here, because the field was
            // assigned just above.
            ToolTipContent.RowDefinitions.Add(new RowDefinition() { Height = GridLength.Auto });
            TextBlock nameBlock = new TextBlock()
            {
                Text = _name
            };
            // The title spans six columns so it covers both halves once the right-hand columns
            // exist.
            nameBlock.SetValue(Grid.ColumnSpanProperty, 6);
            nameBlock.SetValue(Grid.RowProperty, 0);
            nameBlock.SetValue(Grid.ColumnProperty, 0);
            ToolTipContent.Children.Add(nameBlock);
            _internalCommonToolTip.Content = ToolTipContent;
        }

        private void Add(TextBlock tbName, string value, string unit)
        {
            // Left-hand triples use columns 0, 1 and 2; right-hand triples use columns 3, 4 and 5.
            var column = _isFirstColumn ? 0 : 3;
            // The three right-hand columns are added only once. That happens on the first
            // right-hand entry, while the grid still has just its initial three columns.
            if (!_isFirstColumn && ToolTipContent.ColumnDefinitions.Count == 3)
            {
                _internalToolTipContent.ColumnDefinitions.Add(new ColumnDefinition() { Width = GridLength.Auto });
                _internalToolTipContent.ColumnDefinitions.Add(new ColumnDefinition() { Width = GridLength.Auto });
                _internalToolTipContent.ColumnDefinitions.Add(new ColumnDefinition() { Width = GridLength.Auto });
            }

            ToolTipContent.RowDefinitions.Add(new RowDefinition());
            Thickness margin = tbName.Margin;
            // Right-hand names get a wider left margin, 15 instead of 8, which sets them apart
            // from the left-hand unit column.
            if (_isFirstColumn)
            {
                margin.Left = 8.0;
            }
            else
            {
                margin.Left = 15.0;
            }
            margin.Right = 10.0;
            tbName.Margin = margin;
            tbName.SetValue(Grid.ColumnProperty, column);
            tbName.SetValue(Grid.RowProperty, _currentRow);

            TextBlock tbValue = new TextBlock()
            {
                Text = value,
                TextAlignment = TextAlignment.Right
            };
            tbValue.SetValue(Grid.ColumnProperty, column + 1);
            tbValue.SetValue(Grid.RowProperty, _currentRow);

            TextBlock tbUnit = new TextBlock()
            {
                Text = unit
            };
            margin = tbUnit.Margin;
            margin.Left = 8.0;
            tbUnit.Margin = margin;
            tbUnit.SetValue(Grid.ColumnProperty, column + 2);
            tbUnit.SetValue(Grid.RowProperty, _currentRow);

            ToolTipContent.Children.Add(tbName);
            ToolTipContent.Children.Add(tbValue);
            ToolTipContent.Children.Add(tbUnit);
            // Only a right-hand entry advances the row. Entries 1 and 2 share row 1, and entry 3
            // starts row 2 on the left.
            if (!_isFirstColumn) _currentRow++;
            _isFirstColumn = !_isFirstColumn;
        }

        /// <summary>
        /// The name is split into a baseline run followed by a subscript run. For example, name E
        /// with subscript max shows max lowered after E.
        /// </summary>
        public void AddValue(string name, string subscript, string value, string unit)
        {
            TextBlock tbName = new TextBlock();
            Run run = new Run();
            run.Text = name;
            run.BaselineAlignment = BaselineAlignment.Baseline;
            tbName.Inlines.Add(run);
            Run subRun = new Run();
            subRun.Text = subscript;
            subRun.BaselineAlignment = BaselineAlignment.Subscript;
            tbName.Inlines.Add(subRun);
            Add(tbName, value, unit);
        }

        public void AddValue(string name, string value, string unit)
        {
            TextBlock tbName = new TextBlock()
            {
                Text = name
            };

            Add(tbName, value, unit);
        }

    }
}
