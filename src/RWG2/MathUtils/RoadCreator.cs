namespace RWG2.MathUtils
{
	/// <summary>
	/// The L-system settings of road generation: the axiom, the length modifier and the level.
	/// </summary>
	public static class RoadCreator
	{
		public static string Axiom = "F";

		public static int LenMod = 10;

		public static int Level = 3;
	}
}
