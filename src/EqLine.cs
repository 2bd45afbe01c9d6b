namespace TorbeLio
{
    /// <summary>
    /// Holds one equaliser curve. X/Y hold the points, K1/K2 and Begin_k1/End_k1 hold the slopes,
    /// and there are four coefficient arrays. Every array property returns and accepts the live
    /// array reference, so editing an element through a getter changes this object's state.
    /// </summary>
    class EqLine
    {
         /// <summary>
         /// X, Y, K1 and K2 have 0x33 (51) entries, while A3, A1, B1 and B3 have 50. Index 50 is
         /// valid for X/Y but overruns the coefficient arrays.
         /// </summary>
         int[] x = new int[0x33];
         float[] y = new float[0x33];
         /// <summary>
         /// Stored as given and never checked against the array lengths, so any loop bounded by it
         /// must stay below 51 (50 for the coefficient arrays).
         /// </summary>
         int point_num = 0;
         float begin_k1;
         float end_k1;
         float[] k1 = new float[0x33];
         float[] k2 = new float[0x33];
         float[] a3 = new float[50];
         float[] a1 = new float[50];
         float[] b1 = new float[50];
         float[] b3 = new float[50];
        /// <summary>
        /// Explicit values keep the numeric codes 0, 1 and 2 fixed if members are reordered.
        /// </summary>
        public enum EQTYPE
        {
            EQ_TYPE_BYPASS = 0,
            EQ_TYPE_HIGH_PASS = 1,
            EQ_TYPE_LOW_PASS = 2
        }

        /// <summary>
        /// Assigning an array of another length changes the sizes the bounds above assume.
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

        /// <summary>
        /// A3, A31, A32 and A33 all resolve to the single field a3, so setting any of them replaces
        /// the array the other three return. A1/A11/A12/A13, B1/B11/B12/B13 and B3/B31/B32/B33
        /// alias a1, b1 and b3 in the same way.
        /// </summary>
        public float[] A3
        {
            get
            {
                return this.A31;
            }
            set
            {
                this.A31 = value;
            }
        }

        public float[] A1
        {
            get
            {
                return this.A11;
            }
            set
            {
                this.A11 = value;
            }
        }

        public float[] B1
        {
            get
            {
                return this.B11;
            }
            set
            {
                this.B11 = value;
            }
        }

        public float[] B3
        {
            get
            {
                return this.B31;
            }
            set
            {
                this.B31 = value;
            }
        }

        public float[] A31
        {
            get
            {
                return this.A32;
            }
            set
            {
                this.A32 = value;
            }
        }

        public float[] A11
        {
            get
            {
                return this.A12;
            }
            set
            {
                this.A12 = value;
            }
        }

        public float[] B11
        {
            get
            {
                return this.B12;
            }
            set
            {
                this.B12 = value;
            }
        }

        public float[] B31
        {
            get
            {
                return this.B32;
            }
            set
            {
                this.B32 = value;
            }
        }

        public float[] A32
        {
            get
            {
                return this.A33;
            }
            set
            {
                this.A33 = value;
            }
        }

        public float[] A12
        {
            get
            {
                return this.A13;
            }
            set
            {
                this.A13 = value;
            }
        }

        public float[] B12
        {
            get
            {
                return this.B13;
            }
            set
            {
                this.B13 = value;
            }
        }

        public float[] B32
        {
            get
            {
                return this.B33;
            }
            set
            {
                this.B33 = value;
            }
        }

        /// <summary>
        /// These four are the ends of the alias chains and the only properties that touch the
        /// backing fields directly.
        /// </summary>
        public float[] A33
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

        public float[] A13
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

        public float[] B13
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

        public float[] B33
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
