using System;
using DalveNo.DiagramManager;
using Unity;
using UnitsNet;
namespace ScageBusinessLibrary.Loads
    {
    /// <summary>
    /// Loads at one wall level for SLS and ULS.
    /// </summary>
    [Serializable]
    public class LoadsSection : ILoadsSection
        {
        /// <summary>
        /// Container constructor: Level starts at zero until it is set; the torsors are the injected
        /// instances, not copies.
        /// </summary>
        [InjectionConstructor]
        public LoadsSection( ITorsor uls , ITorsor sls )
            {
            Level = Length.FromMeters( 0 );
            Uls = uls;
            Sls = sls;
            }

        /// <summary>
        /// Deep copy used by CopyFrom.
        /// </summary>
        public LoadsSection( ILoadsSection loadsSection )
            {
            Level = loadsSection.Level;
            Uls = loadsSection.Uls.GetClone();
            Sls = loadsSection.Sls.GetClone();
            }

        /// <summary>
        /// This constructor leaves Level at its default zero, unlike the injected one.
        /// </summary>
        public LoadsSection()
            {
            Uls = new Torsor();
            Sls = new Torsor();
            }

        /// <summary>Positive level is from top of wall down</summary>
        public Length Level { get; set; }

        public ITorsor Uls { get; set; }

        public ITorsor Sls { get; set; }

        public double GetZ() => Level.Meters;

        public virtual IDiagramEntry CopyFrom() => new LoadsSection( this );

        public ILoadsSection Copy() => new LoadsSection
            {
            Level = Level ,
            Uls = Uls.GetClone() ,
            Sls = Sls.GetClone()
            };
        }
    }
