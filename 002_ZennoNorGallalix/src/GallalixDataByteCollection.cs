/*
 * Models a sparse byte pattern as (index, value) pairs that can be matched against a byte array or
 * refilled from one.
 */
using System.Collections.Generic;

namespace ZennoNor.Gallalix {
    public struct GallalixDataByteItem {
        public int Index;
        public byte Value;

        public GallalixDataByteItem(int index, byte value) {
            this.Index = index;
            this.Value = value;
        }
    }

    public class GallalixDataByteCollection : List<GallalixDataByteItem> {
        /// <summary>
        /// This is an overload for byte arrays; object.Equals is unchanged. An empty pattern
        /// matches anything, null included; otherwise every item must lie inside data and hold the
        /// same byte. Pattern {(0,0x02),(3,0x10)} against a 3-byte array fails because index 3
        /// exceeds the last index, 2.
        /// </summary>
        public bool Equals(byte[] data) {
            if (this.Count == 0) {
                return true;
            }

            if (data == null) {
                return false;
            }

            int dataLength = data.Length - 1;
            foreach (GallalixDataByteItem item in this) {
                if (item.Index > dataLength || item.Value != data[item.Index]) {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Returns a new collection and leaves this one untouched. Null data gives an empty result,
        /// empty data gives a copy of this pattern, and an empty pattern gives one item per byte.
        /// Otherwise items keep their indexes and take data's bytes, and items past the end are
        /// dropped: indexes {1,5} over 4 bytes keep only index 1.
        /// </summary>
        public GallalixDataByteCollection ReplaceValues(byte[] data) {
            GallalixDataByteCollection newdata = new GallalixDataByteCollection();
            if (data != null) {
                int dl = data.Length;
                if (dl > 0) {
                    if (this.Count > 0) {
                        foreach (GallalixDataByteItem item in this) {
                            if (item.Index < dl) {
                                newdata.Add(new GallalixDataByteItem(item.Index, data[item.Index]));
                            }
                        }
                    } else {
                        for (int i = 0; i < dl; i++) {
                            newdata.Add(new GallalixDataByteItem(i, data[i]));
                        }
                    }
                } else {
                    newdata.AddRange(this);
                } 
            }

            return newdata;
        }
    }
}
