/*
 * Fills gaps in a list of load sections by linear interpolation on level. Each
 * InterpolateEmptyTorsors overload walks the list once, handling SLS and ULS separately. A torsor
 * counts as defined when IsEmpty is false, and each run of empty torsors is replaced by new
 * torsors from Interpolate, between the nearest defined ones before and after the run. Section 0
 * always serves as the first anchor. Empty torsors after the last defined one are left as they
 * are, and the list is changed in place.
 */
using System.Collections.Generic;
using ScageBusinessLibrary.Results;
namespace ScageBusinessLibrary.Loads
    {
    public static class LoadsSectionsHelpers
        {
        /// <summary>
        /// Expects at least one section, because indexes 0 and Count - 1 are read before any check.
        /// For example, with levels 0, 2 and 4, empty SLS torsors at 0 and 2 and N of 10 kN at 4,
        /// section 1 gets N = 0 + (2 - 0) / (4 - 0) * (10 - 0) = 5 kN in a new torsor.
        /// </summary>
        public static void InterpolateEmptyTorsors( IList<ICircularLoadsSection> loadsSections )
            {
            if ( loadsSections[ 0 ].SlsTorsor.IsEmpty )
                loadsSections[ 0 ].SlsTorsor.FillWith( 0 );
            if ( loadsSections[ 0 ].UlsTorsor.IsEmpty )
                loadsSections[ 0 ].UlsTorsor.FillWith( 0 );

            if ( loadsSections[ loadsSections.Count - 1 ].SlsTorsor.IsEmpty )
                loadsSections[ loadsSections.Count - 1 ].SlsTorsor.FillWith( 0 );
            if ( loadsSections[ loadsSections.Count - 1 ].UlsTorsor.IsEmpty )
                loadsSections[ loadsSections.Count - 1 ].UlsTorsor.FillWith( 0 );

            // Index of the latest section with a non-empty torsor. It starts at 0, so section 0
            // anchors the first gap even when its own torsor is all zero.
            int lastDefinedIndexSls = 0;
            int lastDefinedIndexUls = 0;

            // Set at the first empty torsor after section 0 and never cleared. From then on, each
            // defined section runs the fill loop; when it follows straight after the previous
            // defined one, the j range is empty and nothing changes.
            bool hasBeenInterpolationNeededSls = false;
            bool hasBeenInterpolationNeededUls = false;

            for ( int i = 1 ; i < loadsSections.Count ; i++ )
                {
                if ( !loadsSections[ i ].SlsTorsor.IsEmpty )
                    {
                    if ( hasBeenInterpolationNeededSls )
                        {
                        // Every section strictly between the two anchors is empty, because
                        // lastDefinedIndexSls moves to each non-empty section. Each one is given
                        // its own new torsor.
                        for ( int j = lastDefinedIndexSls + 1 ; j < i ; j++ )
                            {
                            loadsSections[ j ].SlsTorsor = Interpolate( loadsSections[ j ].Level.Value , loadsSections[ lastDefinedIndexSls ].Level.Value ,
                                loadsSections[ i ].Level.Value , loadsSections[ lastDefinedIndexSls ].SlsTorsor , loadsSections[ i ].SlsTorsor );
                            }
                        }

                    lastDefinedIndexSls = i;
                    }
                else
                    {
                    hasBeenInterpolationNeededSls = true;
                    }

                // ULS keeps its own index and flag, so one section can anchor the SLS pass while
                // its ULS torsor is filled in.
                if ( !loadsSections[ i ].UlsTorsor.IsEmpty )
                    {
                    if ( hasBeenInterpolationNeededUls )
                        {
                        for ( int j = lastDefinedIndexUls + 1 ; j < i ; j++ )
                            {
                            loadsSections[ j ].UlsTorsor = Interpolate( loadsSections[ j ].Level.Value , loadsSections[ lastDefinedIndexUls ].Level.Value ,
                                loadsSections[ i ].Level.Value , loadsSections[ lastDefinedIndexUls ].UlsTorsor , loadsSections[ i ].UlsTorsor );
                            }
                        }

                    lastDefinedIndexUls = i;
                    }
                else
                    {
                    hasBeenInterpolationNeededUls = true;
                    }
                }
            }

        /// <summary>
        /// Same scheme as the circular overload, applied to the Sls and Uls torsors of each
        /// section; it also needs at least one section.
        /// </summary>
        public static void InterpolateEmptyTorsors( IList<ILoadsSection> loadsSections )
            {
            if ( loadsSections[ 0 ].Sls.IsEmpty )
                loadsSections[ 0 ].Sls.FillWith( 0 );
            if ( loadsSections[ 0 ].Uls.IsEmpty )
                loadsSections[ 0 ].Uls.FillWith( 0 );

            if ( loadsSections[ loadsSections.Count - 1 ].Sls.IsEmpty )
                loadsSections[ loadsSections.Count - 1 ].Sls.FillWith( 0 );
            if ( loadsSections[ loadsSections.Count - 1 ].Uls.IsEmpty )
                loadsSections[ loadsSections.Count - 1 ].Uls.FillWith( 0 );

            int lastDefinedIndexSls = 0;
            int lastDefinedIndexUls = 0;

            bool hasBeenInterpolationNeededSls = false;
            bool hasBeenInterpolationNeededUls = false;

            for ( int i = 1 ; i < loadsSections.Count ; i++ )
                {
                if ( !loadsSections[ i ].Sls.IsEmpty )
                    {
                    if ( hasBeenInterpolationNeededSls )
                        {
                        for ( int j = lastDefinedIndexSls + 1 ; j < i ; j++ )
                            {
                            loadsSections[ j ].Sls = Interpolate( loadsSections[ j ].Level.Value , loadsSections[ lastDefinedIndexSls ].Level.Value ,
                                loadsSections[ i ].Level.Value , loadsSections[ lastDefinedIndexSls ].Sls , loadsSections[ i ].Sls );
                            }
                        }

                    lastDefinedIndexSls = i;
                    }
                else
                    {
                    hasBeenInterpolationNeededSls = true;
                    }

                if ( !loadsSections[ i ].Uls.IsEmpty )
                    {
                    if ( hasBeenInterpolationNeededUls )
                        {
                        for ( int j = lastDefinedIndexUls + 1 ; j < i ; j++ )
                            {
                            loadsSections[ j ].Uls = Interpolate( loadsSections[ j ].Level.Value , loadsSections[ lastDefinedIndexUls ].Level.Value , loadsSections[ i ].Level.Value ,
                                loadsSections[ lastDefinedIndexUls ].Uls , loadsSections[ i ].Uls );
                            }
                        }

                    lastDefinedIndexUls = i;
                    }
                else
                    {
                    hasBeenInterpolationNeededUls = true;
                    }
                }
            }

        /// <summary>
        /// Linear interpolation of each core value with p = (atPoint - startPoint) / (endPoint -
        /// startPoint). For atPoint 3 between 2 and 6, p = 0.25, so N running from 10 to 30 kN
        /// gives 15 kN.
        /// </summary>
        public static ITorsor Interpolate( double atPoint , double startPoint , double endPoint , ITorsor startValues , ITorsor endValues )
            {
            // Equal levels would divide by zero, so a clone of the start torsor is returned
            // instead.
            if ( startPoint == endPoint )
                return startValues.GetClone();

            // The result starts all zero; VPos, VNeg, NPos and NNeg are not interpolated and stay
            // zero.
            var r = new Torsor();

            double p = ( atPoint - startPoint ) / ( endPoint - startPoint );

            r.MNeg = startValues.MNeg + p * ( endValues.MNeg - startValues.MNeg );
            r.MPos = startValues.MPos + p * ( endValues.MPos - startValues.MPos );

            r.N = startValues.N + p * ( endValues.N - startValues.N );

            r.V = startValues.V + p * ( endValues.V - startValues.V );

            return r;
            }

        /// <summary>
        /// Same formula for circular torsors. The new CircularTorsor starts from Clear, and NPos,
        /// NNeg and the Pos/Neg shear bounds are never assigned, so they keep whatever the
        /// constructor leaves.
        /// </summary>
        public static ICircularTorsor Interpolate( double atPoint , double startPoint , double endPoint , ICircularTorsor startValues , ICircularTorsor endValues )
            {
            if ( startPoint == endPoint )
                return startValues.GetClone();

            var r = new CircularTorsor();

            double p = ( atPoint - startPoint ) / ( endPoint - startPoint );

            r.N = startValues.N + p * ( endValues.N - startValues.N );

            r.MxPos = startValues.MxPos + p * ( endValues.MxPos - startValues.MxPos );
            r.MxNeg = startValues.MxNeg + p * ( endValues.MxNeg - startValues.MxNeg );
            r.MyPos = startValues.MyPos + p * ( endValues.MyPos - startValues.MyPos );
            r.MyNeg = startValues.MyNeg + p * ( endValues.MyNeg - startValues.MyNeg );

            r.Vx = startValues.Vx + p * ( endValues.Vx - startValues.Vx );
            r.Vy = startValues.Vy + p * ( endValues.Vy - startValues.Vy );

            return r;
            }
        }
    }
