/*
 * Longitudinal bars of a rectangular cage element. BarItems holds one Bar per bar, each tied to a
 * bar group position of the parent cage and a corner within that group. PositionCode is its text
 * form: a side letter, then ';'-separated entries of a 1-based group number and a letter a to d
 * for the corner, with the letter-to-corner mapping flipped between the left and right sides. The
 * getter encodes through GetBarPositionCode and the setter decodes, expanding "start-end" ranges.
 * Length and mass come from the Ztop to Zbottom height times the bar count.
 */
using ScageBusinessLibrary.Shared;
using ScageBusinessLibrary.SharedCage;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using UnitsNet;

namespace ScageBusinessLibrary.Module2
{
    [System.Serializable]
    public class RectangularLongitudinalBar : LongitudinalBar, IRectangularLongitudinalBar
    {
        /// <summary>
        /// The constructor writes this field directly, so building a bar does not call
        /// ComputeBarPositions; only the property setter does.
        /// </summary>
        private IBarType _barType;
        public RectangularLongitudinalBar(IRectangularCageElement parentCageElement, IBarType barObject) : base(parentCageElement)
        {
            BarItems = new List<IBar>();
            _barType = barObject;
        }
        #region Properties
        public IBarType BarType
        {
            get
            {
                return _barType;
            }

            set
            {
                _barType = value;
                // Every assignment recomputes bar positions on the parent cage, even when the same
                // value is assigned again.
                ParentCage.ComputeBarPositions();
            }
        }
        public IRectangularCage ParentRectangularCage { get { return ParentCage as IRectangularCage; } }
        public IRectangularCageElement ParentRectangularCageElement { get { return ParentCageElement as IRectangularCageElement; } }

        #endregion

        #region Methods
        public IRectangularLongitudinalBar GetCopy(IRectangularCageElement parent)
        {
            // PositionCode is re-parsed against the new parent's BarGroupPositionItems, so the
            // copy's bars point at that cage's positions by index; the parse also sets Side again
            // from the code's first letter.
            IRectangularLongitudinalBar copy = new RectangularLongitudinalBar(parent, BarType.GetCopy())
            {
                Side = Side,
                Ztop = Ztop,
                Zbottom = Zbottom,
                PositionCode = PositionCode
            };
            return copy;
        }

        #endregion
        #region Methods de interface
        public Shared.EnumSide Side { get; set; }
        public List<IBar> BarItems { get; }

        public string PositionCode
        {
            get
            {
                // Left side with bars at position 1 lower left and position 3 upper right gives
                // "L1A;3D".
                string retour = Side == Shared.EnumSide.Left ? "L" : "R";
                foreach (IBar rlbb in BarItems)
                {
                    // The side letter is one character, so the separator goes in only before the
                    // second and later entries.
                    if (retour.Length > 1)
                    {
                        retour += ";";
                    }
                    retour += GetBarPositionCode(rlbb);
                }
                return retour;
            }
            set
            {
                // Setting replaces the bar list rather than adding to it.
                BarItems.Clear();
                // The value must have at least one character; any first letter other than L, in
                // either case, means the right side.
                string side = value.Substring(0, 1).ToUpperInvariant();
                Side = side == "L" ? Shared.EnumSide.Left : Shared.EnumSide.Right;
                string[] positions = value.Substring(1, value.Length - 1).Split(';');
                foreach (string position in positions)
                {
                    // Blank entries, such as after a trailing ';', are skipped.
                    if (!string.IsNullOrWhiteSpace(position))
                    {
                        Bar bb = new Bar();
                        if (Side == Shared.EnumSide.Left)
                        {
                            // A last letter outside a to d leaves PositionInGroup at the Bar
                            // default.
                            switch (position.Substring(position.Length - 1, 1).ToUpperInvariant())
                            {
                                case "A":
                                    bb.PositionInGroup = EnumInGroupPosition.LowerLeft;
                                    break;
                                case "B":
                                    bb.PositionInGroup = EnumInGroupPosition.LowerRight;
                                    break;
                                case "C":
                                    bb.PositionInGroup = EnumInGroupPosition.UpperLeft;
                                    break;
                                case "D":
                                    bb.PositionInGroup = EnumInGroupPosition.UpperRight;
                                    break;
                            }
                        }
                        else
                        {
                            switch (position.Substring(position.Length - 1, 1).ToUpperInvariant())
                            {
                                case "A":
                                    bb.PositionInGroup = EnumInGroupPosition.UpperLeft;
                                    break;
                                case "B":
                                    bb.PositionInGroup = EnumInGroupPosition.UpperRight;
                                    break;
                                case "C":
                                    bb.PositionInGroup = EnumInGroupPosition.LowerLeft;
                                    break;
                                case "D":
                                    bb.PositionInGroup = EnumInGroupPosition.LowerRight;
                                    break;
                            }
                        }
                        // The pattern is not anchored to the start or end. On the left side,
                        // "2-4a" adds three lower-left bars at list indexes 1, 2 and 3; indexes
                        // past the list end are dropped, and start greater than end adds nothing.
                        if (Regex.Match(position, @"\d+[-]\d+[a-dA-D]").Success)
                        {
                            string[] tmp = position.Substring(0, position.Length - 1).Split('-');
                            int start = int.Parse(tmp[0], CultureInfo.InvariantCulture) - 1;
                            int end = int.Parse(tmp[1], CultureInfo.InvariantCulture) - 1;
                            for (int i = start; i <= end; i++)
                            {
                                if (i < ParentRectangularCage.BarGroupPositionItems.Count)
                                {
                                    // Each bar in a range is a new Bar carrying the corner parsed
                                    // into bb.
                                    Bar rlbb = new Bar();
                                    rlbb.PositionInGroup = bb.PositionInGroup;
                                    rlbb.BarGroupPosition = ParentRectangularCage.BarGroupPositionItems[i];
                                    BarItems.Add(rlbb);
                                }
                            }
                        }
                        else
                        {
                            // "3c" gives index 2; an index at or past the list count adds no bar.
                            int index = int.Parse(position.Substring(0, position.Length - 1), CultureInfo.InvariantCulture) - 1;
                            if (index < ParentRectangularCage.BarGroupPositionItems.Count)
                            {
                                bb.BarGroupPosition = ParentRectangularCage.BarGroupPositionItems[index];
                                BarItems.Add(bb);
                            }
                        }
                    }
                }
            }
        }
        public string GetBarPositionCode(IBar longitudinalBarBarItem)
        {
            // A group position missing from the cage gives the number 0, and an unmapped corner
            // adds no letter.
            string retour = (ParentRectangularCage.BarGroupPositionItems.IndexOf(longitudinalBarBarItem.BarGroupPosition) + 1).ToString(CultureInfo.InvariantCulture);
            if (Side == Shared.EnumSide.Left)
            {
                switch (longitudinalBarBarItem.PositionInGroup)
                {
                    case EnumInGroupPosition.UpperLeft:
                        retour += "C";
                        break;
                    case EnumInGroupPosition.UpperRight:
                        retour += "D";
                        break;
                    case EnumInGroupPosition.LowerLeft:
                        retour += "A";
                        break;
                    case EnumInGroupPosition.LowerRight:
                        retour += "B";
                        break;
                }
            }
            else
            {
                switch (longitudinalBarBarItem.PositionInGroup)
                {
                    case EnumInGroupPosition.UpperLeft:
                        retour += "A";
                        break;
                    case EnumInGroupPosition.UpperRight:
                        retour += "B";
                        break;
                    case EnumInGroupPosition.LowerLeft:
                        retour += "C";
                        break;
                    case EnumInGroupPosition.LowerRight:
                        retour += "D";
                        break;
                }
            }
            return retour;

        }
        /// <summary>
        /// Group positions are compared by reference, and the search stops at the first bar
        /// matching both position and corner.
        /// </summary>
        public bool IsInGroupPosition(IBarGroupPosition barGroupPosition, EnumInGroupPosition positionInGroup)
        {
            bool retour = false;
            foreach (IBar rlbb in BarItems)
            {
                if (rlbb.BarGroupPosition == barGroupPosition && rlbb.PositionInGroup == positionInGroup)
                {
                    retour = true;
                    break;
                }
            }
            return retour;
        }

        public override Mass GetMass()
        {
            // No bar type gives zero mass instead of reading LinearMass.
            if(BarType == null)
            {
                return Mass.Zero;
            }
            // Ztop 3 m, Zbottom 0 and four bars give 12 m, which times 0.888 kg/m gives 10.656 kg.
            return Mass.FromKilograms(GetTotalNeededBarLength().Meters * BarType.LinearMass.Kilograms);
        }
        public override Length GetTotalNeededBarLength()
        {
            // Abs makes the level order irrelevant; NaN levels give NaN here, which is turned into
            // zero below.
            Length retour = Length.FromMeters(Math.Abs((Ztop.Meters - Zbottom.Meters)) * BarItems.Count);
            if (double.IsNaN(retour.Value))
            {
                return Length.Zero;
            }
            return retour;
        }
        #endregion
    }
}
