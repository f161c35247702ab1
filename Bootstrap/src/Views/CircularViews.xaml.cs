using System.Windows;
using System.Windows.Controls;
using ViewModels.ViewModel.CircularCage;

namespace Desktop.Views
{
    /// <summary>
    /// Views of the circular pages. The circular cage editor takes the element the user picks through its
    /// SetCurrentElement.
    /// </summary>
    public partial class CircularViews : ResourceDictionary
    {
        public CircularViews()
        {
            InitializeComponent();
        }

        private void OnCageElementSelected(object sender, SelectionChangedEventArgs e)
        {
            var list = (ListBox)sender;
            if (list.DataContext is ICircularCageEditorViewModel editor && list.SelectedItem is ICircularCageElementEditorViewModel element)
            {
                editor.SetCurrentElement(element);
            }
        }
    }
}
