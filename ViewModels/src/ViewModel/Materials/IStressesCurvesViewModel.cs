/*
 * Holds a concrete and a steel stress curve. SetDatas supplies the wall material and the file,
 * InitMaterialsProperties takes no arguments, and the two annotation methods add marks at given
 * epsilon values for a ULS situation.
 */
using ScageBusinessLibrary;
using ScageBusinessLibrary.Options;
using ScageBusinessLibrary.Wall;
using SydeNo.GraphWithTable.ViewModel;
using ViewModels.ViewModel.Cards;

namespace ViewModels.ViewModel.Materials
{
    public interface IStressesCurvesViewModel : ICard
    {
        IGraphWithTableViewModel ConcreteCurve { get; }

        IGraphWithTableViewModel SteelCurve { get; }

        void SetDatas(IWallMaterial wallMaterial, IScageFile scageFile);

        void AddConcreteAnnotation(double epsilon, EnumUlsSituation situation);

        /// <summary>
        /// Parameter names keep their declared spelling; callers must use them as written when
        /// passing named arguments.
        /// </summary>
        void AddSteelAnnotation(bool showEspilonS2, double espilonS1, double espilonS2, EnumUlsSituation situation);

        void InitMaterialsProperties();
    }
}
