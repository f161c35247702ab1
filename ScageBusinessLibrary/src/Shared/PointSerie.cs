namespace ScageBusinessLibrary.Shared
{
    /// <summary>
    /// Represent a point of a serie
    /// </summary> 
    public class PointSerie
    {
        /// <summary>
        /// The constructor
        /// </summary>
        /// <param name="x">The X value</param>
        /// <param name="y">The Y value</param>
        public PointSerie(double x, double y)
        {
            X = x;
            Y = y;
        }
        /// <summary>
        /// value on x axis
        /// </summary>
        public double X { get; set; }
        /// <summary>
        /// value on y axis
        /// </summary>
        public double Y { get; set; }
    }
}
