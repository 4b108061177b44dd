/*
 * Stores fixed per-instrument threshold tables for six resolution bandwidths (10 Hz, 75 Hz, 200
 * Hz, 1800 Hz, 30 kHz, 200 kHz). Each bandwidth has three float arrays: an SNR threshold, a
 * range-to-attenuation value and a window margin. The abstract base declares these eighteen arrays
 * and exposes them as read-only properties. Each derived class fills every array in its
 * constructor. Within one derived class all arrays have the same length, so a single position can
 * index any of them.
 */
namespace Agilent.SA.PlatformDatabase
{
    /// <summary>
    /// This class is the base class for instrument families. this class provides access to caches for different resolution bandwidths
    /// </summary>
    public abstract class InstrumentMmrDatabase
    {
        /// <summary>
        /// Stays null until a derived constructor assigns it, so a derived class that skips an
        /// array leaves its property returning null; both classes shown assign all eighteen.
        /// </summary>
        protected float[] _snrThr10Hz;
        /// <summary>
        /// Returns the field's array reference rather than a copy, so a caller that writes to an
        /// element changes the value every later reader of this instance sees.
        /// </summary>
        public float[] SnrThr10Hz
        {
            get { return _snrThr10Hz; }
        }

        protected float[] _range2Attn10Hz;
        public float[] Range2Attn10Hz
        {
            get { return _range2Attn10Hz; }
        }

        protected float[] _windowMargin10Hz;
        public float[] WindowMargin10Hz
        {
            get { return _windowMargin10Hz; }
        }


        /// <summary>
        /// The 75 Hz group and every group after it repeat the same three-array pattern as 10 Hz,
        /// with a protected field behind each getter.
        /// </summary>
        protected float[] _snrThr75Hz;
        public float[] SnrThr75Hz
        {
            get { return _snrThr75Hz; }
        }

        protected float[] _range2Attn75Hz;
        public float[] Range2Attn75Hz
        {
            get { return _range2Attn75Hz; }
        }

        protected float[] _windowMargin75Hz;
        public float[] WindowMargin75Hz
        {
            get { return _windowMargin75Hz; }
        }

        protected float[] _snrThr200Hz;
        public float[] SnrThr200Hz
        {
            get { return _snrThr200Hz; }
        }

        protected float[] _range2Attn200Hz;
        public float[] Range2Attn200Hz
        {
            get { return _range2Attn200Hz; }
        }

        protected float[] _windowMargin200Hz;
        public float[] WindowMargin200Hz
        {
            get { return _windowMargin200Hz; }
        }

        protected float[] _snrThr1800Hz;
        public float[] SnrThr1800Hz
        {
            get { return _snrThr1800Hz; }
        }

        protected float[] _range2Attn1800Hz;
        public float[] Range2Attn1800Hz
        {
            get { return _range2Attn1800Hz; }
        }

        protected float[] _windowMargin1800Hz;
        public float[] WindowMargin1800Hz
        {
            get { return _windowMargin1800Hz; }
        }

        protected float[] _snrThr30kHz;
        public float[] SnrThr30kHz
        {
            get { return _snrThr30kHz; }
        }

        protected float[] _range2Attn30kHz;
        public float[] Range2Attn30kHz
        {
            get { return _range2Attn30kHz; }
        }

        protected float[] _windowMargin30kHz;
        public float[] WindowMargin30kHz
        {
            get { return _windowMargin30kHz; }
        }

        protected float[] _snrThr200kHz;
        public float[] SnrThr200kHz
        {
            get { return _snrThr200kHz; }
        }

        protected float[] _range2Attn200kHz;
        public float[] Range2Attn200kHz
        {
            get { return _range2Attn200kHz; }
        }

        protected float[] _windowMargin200kHz;
        public float[] WindowMargin200kHz
        {
            get { return _windowMargin200kHz; }
        }

    }

    /// <summary>
    /// This class provides access to general X-series cache data.
    /// </summary>
    public class PxaInstMmrDatabase : InstrumentMmrDatabase
    {
        /// <summary>
        /// PxaInstMmrDatabase Constructor
        /// </summary>
        public PxaInstMmrDatabase()
        {
            // Every array here has seven elements; keep all eighteen the same length when editing,
            // since any position is meant to be valid in each of them.
            _snrThr10Hz = new float[] { 45, 45, 45, 45, 45, 45, 45 };
            // The step from 10 to 4 comes at a different index per bandwidth: here only position 6
            // is 4, while the 75 Hz, 200 Hz and 1800 Hz rows already drop to 4 at position 5. For
            // example, Range2Attn75Hz[5] is 4 but Range2Attn10Hz[5] is 10.
            _range2Attn10Hz = new float[] { 10, 10, 10, 10, 10, 10, 4 };
            _windowMargin10Hz = new float[] { 5, 5, 5, 5, 5, 5, 5 };

            _snrThr75Hz = new float[] { 45, 45, 45, 45, 45, 45, 45 };
            _range2Attn75Hz = new float[] { 10, 10, 10, 10, 10, 4, 4 };
            _windowMargin75Hz = new float[] { 5, 5, 5, 5, 5, 5, 5 };

            // 200 Hz is the only bandwidth whose SNR threshold is 55 at every position; the others
            // use 45 or 30.
            _snrThr200Hz = new float[] { 55, 55, 55, 55, 55, 55, 55 };
            _range2Attn200Hz = new float[] { 10, 10, 10, 10, 10, 4, 4 };
            _windowMargin200Hz = new float[] { 5, 5, 5, 5, 5, 5, 5 };

            _snrThr1800Hz = new float[] { 45, 45, 45, 45, 45, 45, 45 };
            _range2Attn1800Hz = new float[] { 10, 10, 10, 10, 10, 4, 4 };
            _windowMargin1800Hz = new float[] { 5, 5, 5, 5, 5, 5, 5 };

            _snrThr30kHz = new float[] { 30, 30, 30, 30, 30, 30, 30 };
            _range2Attn30kHz = new float[] { 10, 10, 10, 10, 10, 10, 4 };
            _windowMargin30kHz = new float[] { 5, 5, 5, 5, 5, 5, 5 };

            _snrThr200kHz = new float[] { 30, 30, 30, 30, 30, 30, 30 };
            _range2Attn200kHz = new float[] { 10, 10, 10, 10, 10, 10, 4 };
            _windowMargin200kHz = new float[] { 5, 5, 5, 5, 5, 5, 5 };
        }
    }

    /// <summary>
    /// This class provides access to X-Series 50GHz cache data.
    /// </summary>
    public class Pxa50GHzInstMmrDatabase : InstrumentMmrDatabase
    {
        /// <summary>
        /// Pxa50GHzInstMmrDatabase Constructor
        /// </summary>
        public Pxa50GHzInstMmrDatabase()
        {
            // These arrays have nine elements each. The first seven values of every SNR-threshold
            // and range-to-attenuation array equal the seven-element class's values. The two added
            // positions lower the SNR threshold, for example SnrThr10Hz goes from 45 at position 7
            // to 30 at position 8.
            _snrThr10Hz = new float[] { 45, 45, 45, 45, 45, 45, 45, 45, 30 };
            _range2Attn10Hz = new float[] { 10, 10, 10, 10, 10, 10, 4, 4, 4 };
            _windowMargin10Hz = new float[] { 5, 5, 5, 5, 5, 5, 5, 5, 5 };

            // The 75 Hz SNR threshold tapers across the added positions (45, 40, 30), whereas the
            // 10 Hz row holds 45 through position 7.
            _snrThr75Hz = new float[] { 45, 45, 45, 45, 45, 45, 45, 40, 30 };
            _range2Attn75Hz = new float[] { 10, 10, 10, 10, 10, 4, 4, 4, 4 };
            _windowMargin75Hz = new float[] { 5, 5, 5, 5, 5, 5, 5, 5, 5 };

            _snrThr200Hz = new float[] { 55, 55, 55, 55, 55, 55, 55, 45, 30 };
            _range2Attn200Hz = new float[] { 10, 10, 10, 10, 10, 4, 4, 4, 4 };
            _windowMargin200Hz = new float[] { 5, 5, 5, 5, 5, 5, 5, 5, 5 };

            _snrThr1800Hz = new float[] { 45, 45, 45, 45, 45, 45, 45, 45, 30 };
            _range2Attn1800Hz = new float[] { 10, 10, 10, 10, 10, 4, 4, 4, 4 };
            _windowMargin1800Hz = new float[] { 5, 5, 5, 5, 5, 5, 5, 5, 5 };

            // For 30 kHz and 200 kHz the added positions fall from 30 to 25 and then 20, rather
            // than ending at 30 as the narrower bandwidths do.
            _snrThr30kHz = new float[] { 30, 30, 30, 30, 30, 30, 30, 25, 20 };
            _range2Attn30kHz = new float[] { 10, 10, 10, 10, 10, 10, 4, 4, 4 };
            _windowMargin30kHz = new float[] { 5, 5, 5, 5, 5, 5, 5, 5, 5 };

            _snrThr200kHz = new float[] { 30, 30, 30, 30, 30, 30, 30, 25, 20 };
            _range2Attn200kHz = new float[] { 10, 10, 10, 10, 10, 10, 4, 4, 4 };
            _windowMargin200kHz = new float[] { 5, 5, 5, 5, 5, 5, 5, 5, 5 };
        }
    }
}
