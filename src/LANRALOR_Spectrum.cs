/*
 * Adapts a LANRALOR device to ISpectrum: setters, trigger, mode and scan calls forward to the
 * device, while span and frequency getters read from Settings instead. Handlers passed to Attach
 * go directly onto the device's OnSpectrumData event, so Detach must receive the same delegate to
 * remove them.
 */
using System.Windows.Forms;

namespace ZallaRo
{
    public class LANRALOR_Spectrum : ISpectrum
    {
        /// <summary>
        /// The wrapped device, which receives every forwarding call.
        /// </summary>
        LANRALOR spectrum;

        /// <summary>
        /// Wraps a LANRALOR device behind ISpectrum; every setter forwards straight to the device.
        /// </summary>
        public LANRALOR_Spectrum(LANRALOR lanralor)
        {
            spectrum = lanralor;
        }

        void lte_OnSpectrumData(object sender, SpectrumData sd)
        {
            MessageBox.Show("Got it!");
        }

        #region ISpectrum Members

        /// <summary>
        /// The frequency getters cast Settings values to int, which drops any fraction, and they
        /// read nothing back from the device.
        /// </summary>
        public int GetSpan()
        {
            return (int)Settings.SpanHz;
        }

        public int GetCenter()
        {
            return (int)Settings.CenterHz;
        }

        public int GetStart()
        {
            return (int)Settings.StartHz;
        }

        public int GetStop()
        {
            return (int)Settings.StopHz;
        }

        public void SetSpan(double mhz)
        {
            spectrum.SetSpan(mhz);
        }

        public void SetCenter(double mhz)
        {
            spectrum.SetCenterFrequency(mhz);
        }

        public void SetStart(double mhz)
        {
            spectrum.SetStart(mhz);
        }

        public void SetStop(double mhz)
        {
            spectrum.SetStop(mhz);
        }

        /// <summary>
        /// Returns a fixed value whatever SetResBW last sent, and GetRefLvl likewise ignores
        /// SetRefLvl.
        /// </summary>
        public int GetResBW()
        {
            return 50000;
        }

        public short GetRefLvl()
        {
            return -30;
        }

        public void SetResBW(ushort khz)
        {
            spectrum.SetResBW(khz);
        }

        public void SetRefLvl(short dbm)
        {
            spectrum.SetRefLvl(dbm);
        }

        /// <summary>
        /// Level and delay are sent before the enable call, so the trigger is not switched on while
        /// only one of them has been updated by this method.
        /// </summary>
        public void SetTriggerOn(short level, ushort delay)
        {
            spectrum.SetTriggerLevel(level);
            spectrum.SetTriggerDelay(delay);
            spectrum.SetTriggerOn();
        }

        public void SetTriggerOff()
        {
            spectrum.SetTriggerOff();
        }

        public void InitScanData()
        {
            spectrum.InitializeScanData();
        }

        /// <summary>
        /// The handler is added straight to the device event, so subscribing the same delegate
        /// twice makes it run twice per event, and each Detach removes one subscription.
        /// </summary>
        public void Attach(SpectrumDataHandler sdh)
        {
            spectrum.OnSpectrumData += sdh;
        }

        public void Start()
        {
            // Spectrum mode is sent only when the device is not already in it, so repeated Start
            // calls do not resend it.
            if( spectrum.CurrentMode != LANRALOR.SPECTRUM_MODE)
            {
                spectrum.SetMode(LANRALOR.SPECTRUM_MODE);
            }
        }

        public void Detach(SpectrumDataHandler sdh)
        {
            spectrum.OnSpectrumData -= sdh;
        }

        #endregion
    }
}
