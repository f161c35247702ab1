using ScageBusinessLibrary.Phasage;
using System;
using System.Collections.Generic;

namespace ScageBusinessLibrary.CalcParameters
{
    /// <summary>
    /// Classe regroupant les enveloppes d'un cas
    /// </summary>
    [Serializable]
    public class Case
    {
        #region Properties
        /// <summary>
        /// Groups the envelopes under one case number. Envelope has no initial value and is null
        /// until assigned.
        /// </summary>
        public int Number { get; set; }
        public List<IEnvelope> Envelope { get; set; }
        #endregion
    }
}
