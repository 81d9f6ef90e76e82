public interface IReciveDamage  {
	/// <summary>
	/// a is the amount of damage; PoliceAI always sends 1.
	/// </summary>
	void reciveDamage (int a);
}
