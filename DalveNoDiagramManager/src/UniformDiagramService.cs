/*
 * Resamples several lists of entries, each ordered from highest to lowest Z, onto a shared grid of
 * Z levels. Short lists are dropped, and the grid spans the highest first Z to the lowest last Z
 * in steps no larger than maxStep. Extremum levels from any list are added to every grid, and each
 * grid is then filled from its own source list by exact copy or interpolation. Subclasses supply
 * entry creation, copying, interpolation and the extremum test. Failures come back through the
 * error string with an empty list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnitsNet;

namespace DalveNo.DiagramManager
{
    public abstract class UniformDiagramService<T> where T : IDiagramEntry
    {
        /// <summary>
        /// Builds an empty entry at the given level, filled later by SetValues or
        /// SetInterpolatedValues.
        /// </summary>
        protected abstract T CreateLine(Length level);
        protected abstract void SetValues(T resLoad, T refLoad);
        /// <summary>
        /// Receives the lower source entry first, then the entry above it, then the cut entry to
        /// fill.
        /// </summary>
        protected abstract void SetInterpolatedValues(T load1, T load2, T resLoad);
        protected abstract bool IsExtremum(List<T> loadList, int index);

        /// <summary>
        /// Removes unusable lists from the caller's loadLists in place. Result list i corresponds
        /// to loadLists[i], which the filling pass relies on.
        /// </summary>
        public List<IList<T>> GetUniformDiagrams(List<List<T>> loadLists, Length maxStep, out string error)
        {
            try
            {
                List<IList<T>> diagramsResult = new List<IList<T>>();

                for (int i = 0; i < loadLists.Count; i++)
                {
                    if (loadLists[i] == null || loadLists[i].Count < 2)
                    {
                        loadLists.RemoveAt(i);
                        // Step back so the element shifted into slot i is also checked.
                        i--;
                    }
                }
                // Fewer than two usable lists gives an empty result with an empty error.
                if (loadLists.Count == 0)
                {
                    error = "";
                    return new List<IList<T>>();
                }
                else if (loadLists.Count == 1)
                {
                    error = "";
                    return new List<IList<T>>();
                }

                Double zMax = Double.NegativeInfinity;
                // First entries are the tops and last entries the bottoms, so the grid covers the
                // union of all ranges.
                loadLists.ForEach(x => zMax = Math.Max(zMax, x[0].GetZ()));

                Double zMin = Double.PositiveInfinity;
                loadLists.ForEach(x => zMin = Math.Min(zMin, x[x.Count - 1].GetZ()));

                Double deltaZ = zMax - zMin;

                // Example: deltaZ 2.5 m with maxStep 1 m gives div 3 and step about 0.833 m, never
                // above maxStep.
                Double div = Math.Ceiling(deltaZ / maxStep.Meters);
                Double step = deltaZ / div;
                if (step == 0 || deltaZ < 0)
                {
                    error = "CalculationStepNotDefined";
                    return new List<IList<T>>();
                }

                //create Zcuts
                foreach (List<T> loadList in loadLists)
                {
                    List<T> newLine = new List<T>();
                    // Repeated subtraction can land just short of zMin, so zMin is appended below
                    // when the last level differs.
                    for (Double v = zMax; v >= zMin; v -= step)
                    {
                        newLine.Add(CreateLine(Length.FromMeters(v)));
                    }
                    diagramsResult.Add(newLine);

                    T lastLoad = newLine.Last();
                    if (!(lastLoad.GetZ().Equals(zMin)))
                    {
                        newLine.Add(CreateLine(Length.FromMeters(zMin)));
                    }
                }

                //adding internal divisions
                List<Double> zToBeAdded = new List<double>();
                for (int i = 0; i < loadLists.Count; i++)
                {
                    for (int j = 0; j < loadLists[i].Count; j++)
                    {
                        // Extrema from all lists are gathered, so every grid receives the same
                        // extra levels.
                        if (IsExtremum(loadLists[i], j))
                        {
                            zToBeAdded.Add(loadLists[i][j].GetZ());
                        }
                    }
                }

                foreach (Double z in zToBeAdded)
                {
                    foreach (IList<T> loads in diagramsResult)
                    {
                        for (int i = 0; i < loads.Count; i++)
                        {
                            if (i <= 0) continue;
                            // Inserts only strictly between two neighbouring cuts, so a repeated z
                            // that already matches a cut adds nothing.
                            if (!(loads[i].GetZ() < z)) continue;
                            if (!(loads[i - 1].GetZ() > z)) continue;
                            loads.Insert(i, CreateLine(Length.FromMeters(z)));
                            break;
                        }
                    }
                }

                for (int diagramIndex = 0; diagramIndex < diagramsResult.Count; diagramIndex++)
                {
                    IList<T> cutLines = diagramsResult[diagramIndex];
                    List<T> diagram = loadLists[diagramIndex];
                    int cutIndex = 0;
                    int diagramIndexCounter = 0;
                    // Cuts above the first entry or below the last entry are left as CreateLine
                    // built them.
                    while (diagramIndexCounter < diagram.Count && cutIndex < cutLines.Count && diagramIndexCounter >= 0)
                    {
                        if (cutLines[cutIndex].GetZ() > diagram[diagramIndexCounter].GetZ() && diagramIndexCounter == 0)
                        {
                            cutIndex++;
                        }
                        else if (diagram[diagramIndexCounter].GetZ().Equals(cutLines[cutIndex].GetZ()))
                        {
                            SetValues(cutLines[cutIndex], diagram[diagramIndexCounter]);
                            cutIndex++;
                            diagramIndexCounter++;
                        }
                        else if (diagram[diagramIndexCounter].GetZ() < cutLines[cutIndex].GetZ() && diagram[diagramIndexCounter - 1].GetZ() > cutLines[cutIndex].GetZ())
                        {
                            SetInterpolatedValues(diagram[diagramIndexCounter], diagram[diagramIndexCounter - 1], cutLines[cutIndex]);
                            cutIndex++;
                        }
                        else if (diagram[diagramIndexCounter].GetZ() > cutLines[cutIndex].GetZ())
                        {
                            diagramIndexCounter++;
                        }
                        else
                        {
                            // The entry is already below the cut without a bracketing predecessor,
                            // so step back one entry.
                            diagramIndexCounter--;
                        }
                    }
                }

                error = "";
                return diagramsResult;
            }
            catch (Exception E)
            {
                // Any exception turns into an empty result with its message in error.
                error = E.Message;
                return new List<IList<T>>();
            }

        }
    }
}
