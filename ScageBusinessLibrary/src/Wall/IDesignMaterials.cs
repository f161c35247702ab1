/*
 * Holds separate concrete and steel designs for ULS and SLS, each settable.
 */
namespace ScageBusinessLibrary.Wall
{
    public interface IDesignMaterials
    {
        IConcreteDesign ConcreteDesignUls { get; set; }
        IConcreteDesign ConcreteDesignSls { get; set; }
        ISteelDesign SteelDesignUls { get; set; }
        ISteelDesign SteelDesignSls { get; set; }
    }
}
