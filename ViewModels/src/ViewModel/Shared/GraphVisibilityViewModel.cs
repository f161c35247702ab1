/*
 * Check-box view model for one graph type that reads and writes its visibility in the current
 * case's list of displayed graphs. A showAlways flag given at construction keeps the item visible
 * and makes writes do nothing. A write adds or removes the graph type in that list, then
 * broadcasts a RefreshMessage and refreshes this item.
 */
using System.Collections.Generic;
using GalaSoft.MvvmLight.Messaging;
using ScageBusinessLibrary.Phasage;
using SydeNo.ViewModels;
using ViewModels.Messages;
using ScageBusinessLibrary;
using ScageBusinessLibrary.Options;

namespace ViewModels.ViewModel.Shared
{
    public class GraphVisibilityViewModel : UndoableDataVm<IScageFile>, IGraphVisibilityViewModel
    {
        private IScageProject _project => _context.ProjectCaseManager.CurrentCase.ScageProject;

        public EnumGraph GraphType { get; set; }

        public string Label { get; set; }
            
        public bool IsVisible
        {
            get
            {
                // The list is read from the current case on each get, so switching cases changes
                // the answer.
                return _showAlways || _project.Phasage.DisplayedGraphs.Exists(x => x == GraphType);
            }
            set
            {
                if (_showAlways)
                {
                    return;
                }

                if (value)
                {
                    // The Exists checks keep the list free of duplicates and skip removing a type
                    // that is absent.
                    if(!_project.Phasage.DisplayedGraphs.Exists(x => x == GraphType))
                        _project.Phasage.DisplayedGraphs.Add(GraphType);
                }
                else
                {
                    if(_project.Phasage.DisplayedGraphs.Exists(x => x == GraphType))
                        _project.Phasage.DisplayedGraphs.Remove(GraphType);
                }

                
                // Update graph and column design. Refresh Assessment
                CommonServiceLocator.ServiceLocator.Current.GetInstance<IMessenger>().Send(new RefreshMessage());
                // Raising IsVisible again makes the check box reflect the stored list state.
                Refresh();
            }
        }

        public GraphVisibilityViewModel(IScageFile context, EnumGraph graphType, bool showAlways = false) : base(context)
        {
            GraphType = graphType;

            _showAlways = showAlways;
        }

        public override void Refresh()
        {
            base.Refresh();

            RaisePropertyChanged(nameof(IsVisible));
        }

        private bool _showAlways;
    }
}
