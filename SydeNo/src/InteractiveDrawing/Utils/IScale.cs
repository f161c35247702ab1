namespace SydeNo.InteractiveDrawing.Utils
{
    /// <summary>
    /// An axis scale whose actual bounds widen Min and Max by a margin.
    /// </summary>
    public interface IScale
    {
        /// <summary>
        /// Name de l'echelle (doit etre unique)
        /// </summary>
        string Name { get; }
        /// <summary>
        /// Valeur Min de l'echelle
        /// </summary>
        double Min { get; }
        /// <summary>
        /// Valeur max de l'echelle
        /// </summary>
        double Max { get; }
        /// <summary>
        /// pas principal
        /// </summary>
        double ThickStep { get; }
        /// <summary>
        /// Marge à appliquer
        /// </summary>
        double GetXMargin();
        /// <summary>
        /// Min de l'échelle avec la marge appliquée
        /// </summary>
        double ActualMin { get; }
        /// <summary>
        /// Max de l'echelle avec la marge appliquée
        /// </summary>
        double ActualMax { get; }
    }
}
