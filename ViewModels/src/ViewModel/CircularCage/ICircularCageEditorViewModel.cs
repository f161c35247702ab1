/*
 * Declares a circular cage editor that holds its element editors and unit labels;
 * SetCurrentElement chooses the element being edited, and the element list is settable so it can
 * be replaced as a whole.
 */
using ScageBusinessLibrary;
using ScageBusinessLibrary.CircularCage;
using System.Collections.Generic;
using SydeNo.ViewModels;
using UnitsNet;
using ViewModels.Shared;

namespace ViewModels.ViewModel.CircularCage
{
    public interface ICircularCageEditorViewModel : IDataViewModelBased, IViewModelBased, IUndoableDataVm<IScageFile>
    {
        string LengthUnit { get; }
        string CentimeterLengthUnit { get; }
        string MassUnit { get; }
        List<ICircularCageElementEditorViewModel> CageElementItems { get; set; }
        void SetCurrentElement(ICircularCageElementEditorViewModel cageElementItem);
    }
}
