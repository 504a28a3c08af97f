/*
 * Supplies PpFlagFields with the seven spectrum captions and, in the same order, the SpecXxx flag
 * names they toggle; all behaviour comes from the base screen.
 */
using System.Windows.Forms;

namespace ZallaRo {
    /// <summary>
    /// Spectrum field selection (screen 52): what SpectrumData computes.
    /// </summary>
    public class PpSpectrumFields : PpFlagFields {
        public PpSpectrumFields(Control c)
            : base(c, "Spectrum Field Selection",
                new[] { "Center", "Span", "Res BW", "Ref Level", "Peak Frequency", "Peak Level", "Levels" },
                new[] { "SpecCenter", "SpecSpan", "SpecResBW", "SpecRefLevel", "SpecPeakFrequency", "SpecPeakLevel", "SpecLevels" }) {
        }
    }
}
