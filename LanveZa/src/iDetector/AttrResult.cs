namespace iDetector
{
	// Structures
	public struct AttrResult 
	{
		/// <summary>
		/// Only the field matching the attribute's type carries the value.
		/// </summary>
		public int nVal;						// for integer attribute
		public float fVal;						// for float attribute
		public string strVal;					// for string attribute
	};
}
