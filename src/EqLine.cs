/*
 * Bundles integer and float arrays, a count and two float values behind public properties, with no
 * logic of its own. Callers fill and read every value directly. The EQTYPE enum is declared inside
 * the class, but no member here uses it.
 */
namespace TorbeLio
{
    class EqLine
    {
         /// <summary>
         /// Sized 0x33, that is 51 entries, like y, k1 and k2, while a3, a1, b1 and b3 below have
         /// 50 entries each.
         /// </summary>
         int[] x = new int[0x33];
         float[] y = new float[0x33];
         /// <summary>
         /// Starts at 0 and is stored exactly as given; nothing in the class ties it to how many
         /// array entries are filled or to the array lengths.
         /// </summary>
         int point_num = 0;
         /// <summary>
         /// Both scalar values stay at the float default of 0 until a caller sets them.
         /// </summary>
         float begin_k1;
         float end_k1;
         float[] k1 = new float[0x33];
         float[] k2 = new float[0x33];
         float[] a3 = new float[50];
         float[] a1 = new float[50];
         float[] b1 = new float[50];
         float[] b3 = new float[50];
        public enum EQTYPE
        {
            /// <summary>
            /// Numbered explicitly from 0 to 2, so casts between EQTYPE and int give these values.
            /// </summary>
            EQ_TYPE_BYPASS = 0,
            EQ_TYPE_HIGH_PASS = 1,
            EQ_TYPE_LOW_PASS = 2
        }

        /// <summary>
        /// Each array property returns the field itself, not a copy, so writing into the returned
        /// array changes this object. Each setter swaps in the caller's array, which may have any
        /// length or be null.
        /// </summary>
        public int[] X
        {
            get
            {
                return this.x;
            }
            set
            {
                this.x = value;
            }
        }

        public float[] Y
        {
            get
            {
                return this.y;
            }
            set
            {
                this.y = value;
            }
        }

        public int Point_num
        {
            get
            {
                return this.point_num;
            }
            set
            {
                this.point_num = value;
            }
        }

        public float Begin_k1
        {
            get
            {
                return this.begin_k1;
            }
            set
            {
                this.begin_k1 = value;
            }
        }

        public float End_k1
        {
            get
            {
                return this.end_k1;
            }
            set
            {
                this.end_k1 = value;
            }
        }

        public float[] K1
        {
            get
            {
                return this.k1;
            }
            set
            {
                this.k1 = value;
            }
        }

        public float[] K2
        {
            get
            {
                return this.k2;
            }
            set
            {
                this.k2 = value;
            }
        }

        public float[] A3
        {
            get
            {
                return this.a3;
            }
            set
            {
                this.a3 = value;
            }
        }

        public float[] A1
        {
            get
            {
                return this.a1;
            }
            set
            {
                this.a1 = value;
            }
        }

        public float[] B1
        {
            get
            {
                return this.b1;
            }
            set
            {
                this.b1 = value;
            }
        }

        public float[] B3
        {
            get
            {
                return this.b3;
            }
            set
            {
                this.b3 = value;
            }
        }
    }
}
