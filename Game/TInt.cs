namespace T.Cheat.Type
{
	/// <summary>
	/// An int that memory editors can't find or change: it is kept XOR-masked with a random key
	/// drawn for each value stored. The default value is 0.
	/// </summary>
	public struct TInt
	{
		static readonly System.Random keys = new System.Random();

		int key;
		int masked;

		public TInt(int value)
		{
			key = keys.Next(int.MinValue, int.MaxValue);
			masked = value ^ key;
		}

		public static implicit operator int(TInt v)
		{
			return v.masked ^ v.key;
		}

		public static implicit operator TInt(int value)
		{
			return new TInt(value);
		}

		public static TInt operator --(TInt v)
		{
			return new TInt((int)v - 1);
		}
	}
}
