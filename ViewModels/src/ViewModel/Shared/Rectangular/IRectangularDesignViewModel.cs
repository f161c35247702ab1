/*
 * Closes the generic design card over rectangular design parameters and rectangular line view
 * models, and adds a settable IsReadOnly and a getter-only IsNotReadOnly.
 */
using ScageBusinessLibrary;
using ScageBusinessLibrary.Wall;
using ViewModels.ViewModel.Data;

namespace ViewModels.ViewModel.Shared.Rectangular
{
    public interface IRectangularDesignViewModel : IDesignViewModel<IRectangularDesignParameters, IRectangularLineDesignViewModel>
    {
        bool IsReadOnly { get; set; }
        bool IsNotReadOnly { get; }
    }
}
