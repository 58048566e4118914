/*
 * Extracts one year's slice of the harvest-probability estimates: the per-age probabilities, their
 * variances and their same-year covariances. When aging covariances are given, it also takes each
 * age's covariance with that year's aging probability. The number of ages comes from the second
 * dimension of the covariance array.
 */
namespace PopRecon
{
	public class CurrentYearHarvestProbabilities : ICurrentYearHarvestProbabilities
	{
		public int NumAges { get; private set; }

		public double[] Probabilities { get; private set; }

		public double[] Variances { get; private set; }

		public double[,] Covariances { get; private set; }

		public double[] AgingCovariances { get; private set; }

		public CurrentYearHarvestProbabilities (int year,
			double[,] probabilities,
			double[,,,] covariances,
			double[,,] agingCovariances)
		{
			NumAges = covariances.GetLength (1);
			Probabilities = new double[NumAges];
			Variances = new double[NumAges];
			Covariances = new double[NumAges, NumAges];
			// Stays null when no aging covariances are supplied, and the loop checks for that
			// before filling it.
			if (agingCovariances != null) {
				AgingCovariances = new double[NumAges];
			}
			for (int age = 0; age < NumAges; age++) {
				Probabilities [age] = probabilities [year, age];
				Variances [age] = covariances [year, age, year, age];
				for (int i = 0; i < NumAges; i++) {
					Covariances [age, i] = covariances [year, age, year, i];
				}
				if (AgingCovariances != null) {
					AgingCovariances [age] = agingCovariances [year, age, year];
				}
			}
		}
	}
}
