/*
 * Declares the phases and envelopes view. It has a phases child view model and seven result
 * graphs: bending moments, axial forces, shear forces, and X and Y components of bending moments
 * and shear forces. Each graph is paired with a read-only Show flag.
 */
using GalaSoft.MvvmLight.Command;
using ScageBusinessLibrary;
using ViewModels.ViewModel.Shared;
using ViewModels.ViewModel.Shared.PhaseEnvelope;
using SydeNo.GraphWithTable.ViewModel;

namespace ViewModels.ViewModel.PhasesEnvelopes
{
    public interface IPhasesEnvelopesViewModel : IPhasesEnvelopesBasedViewModel, IContainsResultViewModel
    {
        IPhasesViewModel PhasesViewModel { get; }
        /// <summary>
        /// Each Show flag precedes its graph, so adding a graph means adding both members.
        /// </summary>
        bool ShowBendingMoments { get; }
        IGraphWithTableViewModel BendingMoments { get; }
        bool ShowAxialForces { get; }
        IGraphWithTableViewModel AxialForces { get; }
        bool ShowShearForces { get; }
        IGraphWithTableViewModel ShearForces { get; }
        bool ShowBendingMomentsX { get; }
        IGraphWithTableViewModel BendingMomentsX { get; }
        bool ShowBendingMomentsY { get; }
        IGraphWithTableViewModel BendingMomentsY { get; }
        bool ShowShearForcesX { get; }
        IGraphWithTableViewModel ShearForcesX { get; }
        bool ShowShearForcesY { get; }
        IGraphWithTableViewModel ShearForcesY { get; }
    }
}
