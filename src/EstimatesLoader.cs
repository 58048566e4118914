/*
 * Reads model estimates from two whitespace-delimited text outputs and derives variances and
 * covariances from them. The first line of the parameter file gives the parameter count and the
 * log-likelihood. The correlation file is then scanned line by line, and each recognized parameter
 * name starts a block whose following lines are read by position into year and age arrays.
 * Harvest-probability lines also carry a lower-triangle correlation row, which is keyed by index
 * pair and later combined with standard errors into harvest and harvest–aging covariance arrays.
 * Those arrays, sliced per year, feed the abundance variance calculators.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using System.Collections.Generic;

namespace PopRecon
{
	public class EstimatesLoader : IEstimatesLoader
	{
		/// <summary>
		/// Key for the correlation between two parameters, identified by the file's integer indices
		/// and stored with the smaller index first.
		/// </summary>
		private class IndexPair {
			public int Index1 { get; set; }
			public int Index2 { get; set; }
		}

		/// <summary>
		/// Gives value equality, so a freshly built key finds an existing dictionary entry. Equal
		/// pairs always give equal hashes because the hash depends only on both indices.
		/// </summary>
		private class IndexPairEquality : EqualityComparer<IndexPair> {
			public override int GetHashCode(IndexPair i) {
				return (100*i.Index1+i.Index2).GetHashCode();
			}

			public override bool Equals(IndexPair x, IndexPair y) {
				return (x.Index1 == y.Index1) && (x.Index2 == y.Index2);
			}

		}

		/// <summary>
		/// Correlations from harvestProbs lines, keyed by (lower index, higher index). A line with
		/// index 3 contributes the keys (1,3), (2,3) and (3,3).
		/// </summary>
		Dictionary<IndexPair, double> correlationByIndex;

		private class EstimatesRecord {
			public string Name { get; set; }
			public int Index { get; set; }
			public double Estimate { get; set; }
			public double Variance { get; set; }
			public double[] Covariances { get; set; }
		}

		/// <summary>
		/// Parameter index of each year/age harvest probability, used to look up its correlations.
		/// </summary>
		private int[,] harvestProbIndex;

		/// <summary>
		/// Parameter index of the aging probability for each year. With a shared aging probability,
		/// every year holds the same index.
		/// </summary>
		private int[] agingProbIndex;

		/// <summary>
		/// Kept unsquared because each covariance is the correlation times the two standard errors.
		/// </summary>
		private double[,] harvestStandardErrors;

		private double[] agingStandardErrors;

		public int NumParameters { get; private set; }
		public double LogLikelihood { get; private set; }
		public double[] HarvestCoefficients { get; private set; }
		public double[] HarvestCoefficientVariances { get; private set; }
		public double[] SurvivalCoefficients { get; private set; }
		public double[] SurvivalCoefficientVariances { get; private set; }
		public double[] Aging { get; private set; }
		public double[] AgingVariances { get; private set; }
		public double[] HarvestRandomEffects { get; private set; }
		public double[] HarvestRandomEffectVariances { get; private set; }
		public double[] SurvivalRandomEffects { get; private set; }
		public double[] SurvivalRandomEffectVariances { get; private set; }
		public double HarvestLogRESigma { get; private set; }
		public double HarvestLogRESigmaVariance { get; private set; }
		public double HarvestRESigma { get; private set; }
		public double HarvestRE { get; private set; }
		public double SurvivalLogRESigma { get; private set; }
		public double SurvivalLogRESigmaVariance { get; private set; }
		public double SurvivalRESigma { get; private set; }
		public double[,] Harvest { get; private set; }
		public double[,] HarvestVariances { get; private set; }
		public double[,] Survival { get; private set; }
		public double[,] SurvivalVariances { get; private set; }
		public double[] AnnualAbundance { get; private set; }
		public double[] AnnualAbundanceVariances { get; private set; }
		public double[,] Abundance { get; private set; }
		public double[,] AbundanceVariances { get; private set; }
		public double[,,,] HarvestCovariances { get; private set; }
		public double[,,] HarvestAgingCovariances { get; private set; }

		/// <summary>
		/// All work happens here: arrays are sized from the arguments, both files are read, and
		/// then the covariance arrays are derived. Each coefficient array holds lastDistinctAge + 1
		/// entries, so lastDistinctAgeHarvest 2 gives three harvest coefficients.
		/// </summary>
		public EstimatesLoader(string parFileName, string corFileName,
			int numYears, int numAges, int agingProbabilityType,
			int lastDistinctAgeHarvest, int lastDistinctAgeSurvival)
		{
			HarvestCoefficients = new double[lastDistinctAgeHarvest+1];
			HarvestCoefficientVariances = new double[lastDistinctAgeHarvest+1];
			SurvivalCoefficients = new double[lastDistinctAgeSurvival+1];
			SurvivalCoefficientVariances = new double[lastDistinctAgeSurvival+1];
			Harvest = new double[numYears, numAges];
			HarvestVariances = new double[numYears, numAges];
			HarvestCovariances = new double[numYears,numAges,numYears,numAges];
			Survival = new double[numYears, numAges];
			SurvivalVariances = new double[numYears, numAges];

			AnnualAbundance = new double[numYears];
			AnnualAbundanceVariances = new double[numYears];
			Abundance = new double[numYears, numAges];
			AbundanceVariances = new double[numYears, numAges];

			IndexPairEquality indexPairEquality = new IndexPairEquality();
			correlationByIndex =
				new Dictionary<IndexPair, double>(indexPairEquality);

			harvestProbIndex = new int[numYears,numAges];
			agingProbIndex = new int[numYears];
			harvestStandardErrors = new double[numYears, numAges];
			agingStandardErrors = new double[numYears];
			//read in NumParameters and LogLikelihood
			using (StreamReader reader = new StreamReader(parFileName)) {
				// The line is split on runs of whitespace. Field 5 is the parameter count, and
				// field 10 is negated to give LogLikelihood. This line is not trimmed, so leading
				// whitespace would shift these positions.
				string[] parts = Regex.Split(reader.ReadLine(),"\\s+");
				NumParameters = Convert.ToInt32(parts[5]);
				LogLikelihood = -Convert.ToDouble(parts[10], CultureInfo.InvariantCulture);

			}

			// read in Covariances file and fill data structure
			using (StreamReader reader = new StreamReader(corFileName)) {
				// Two header lines come before the records.
				reader.ReadLine();
				reader.ReadLine();
				int index;
				string name;
				double estimate, se;
				double[] correlations;

				// Each pass reads one line. A recognized name then consumes the rest of its block
				// through further ReadLine calls that never check names, so a block must hold
				// exactly the expected number of lines in year-major, age-minor order. Lines with
				// unrecognized names are passed over one at a time.
				while (!reader.EndOfStream) {
					ReadLine(reader, out index, out name, out estimate, out se, out correlations);
					// The first coefficient is on this line and the remaining
					// lastDistinctAgeHarvest are on the lines that follow.
					if (name == "harvestCoeff") {
						HarvestCoefficients[0] = estimate;
						HarvestCoefficientVariances[0] = se * se;
						for (int i = 1; i <= lastDistinctAgeHarvest; i++) {
							ReadLine(reader, out index, out name, out estimate, out se, out correlations);
							HarvestCoefficients[i] = estimate;
							HarvestCoefficientVariances[i] = se * se;
						}
					}
					else if (name == "survivalCoeff") {
						SurvivalCoefficients[0] = estimate;
						SurvivalCoefficientVariances[0] = se * se;
						for (int i = 1; i <= lastDistinctAgeSurvival; i++) {
							ReadLine(reader, out index, out name, out estimate, out se, out correlations);
							SurvivalCoefficients[i] = estimate;
							SurvivalCoefficientVariances[i] = se * se;
						}
					}
					else if (name == "agingProb") {
						// The aging arrays and the harvest–aging covariance array exist only when
						// an agingProb block is read. Otherwise Aging stays null and the
						// harvest–aging step below does not run.
						Aging = new double[numYears];
						AgingVariances = new double[numYears];
						HarvestAgingCovariances = new double[numYears,numAges,numYears];
						agingProbIndex[0] = index;
						Aging[0] = estimate;
						AgingVariances[0] = se * se;
						agingStandardErrors[0]= se;
						// Type 1 means one aging probability shared by all years: its estimate,
						// variance, standard error and index are copied to every year without
						// reading more lines. Any other type reads one line per year.
						if (agingProbabilityType == 1) {
							for (int i = 1; i < numYears; i++) {
								agingProbIndex[i] = index;
								Aging[i] = estimate;
								AgingVariances[i] = se * se;
								agingStandardErrors[i] = se;
							}
						}
						else {
							for (int i = 1; i < numYears; i++) {
								ReadLine(reader, out index, out name, out estimate, out se, out correlations);
								agingProbIndex[i] = index;
								Aging[i] = estimate;
								AgingVariances[i] = se *se;
								agingStandardErrors[i] = se;
							}

						}
					}
					else if (name == "harvestREUse") {
						HarvestRandomEffects = new double[numYears];
						HarvestRandomEffectVariances = new double[numYears];
						HarvestRandomEffects[0] = estimate;
						HarvestRandomEffectVariances[0] = se * se;
						for (int i = 1; i < numYears; i++) {
							ReadLine(reader, out index, out name, out estimate, out se, out correlations);
							HarvestRandomEffects[i] = estimate;
							HarvestRandomEffectVariances[i] = se * se;
						}
					}
					else if (name == "harvestLogRESigma") {
						HarvestLogRESigma = estimate;
						// The file holds the log of sigma, and exponentiating recovers sigma; for
						// example, -0.5 gives about 0.607.
						HarvestRESigma = Math.Exp(estimate);
						HarvestLogRESigmaVariance = se * se;
					}
					else if (name == "survivalREUse") {
						SurvivalRandomEffects = new double[numYears];
						SurvivalRandomEffectVariances = new double[numYears];
						SurvivalRandomEffects[0] = estimate;
						SurvivalRandomEffectVariances[0] = se * se;
						for (int i = 1; i < numYears; i++) {
							ReadLine(reader, out index, out name, out estimate, out se, out correlations);
							SurvivalRandomEffects[i] = estimate;
							SurvivalRandomEffectVariances[i] = se * se;
						}
					}
					else if (name == "survivalLogRESigma") {
						SurvivalLogRESigma = estimate;
						SurvivalRESigma = Math.Exp(estimate);
						SurvivalLogRESigmaVariance = se * se;
					}
					else if (name == "harvestProbs") {
						// The block has numYears*numAges lines: year 0 across all ages first, then
						// each later year. A line's correlations array lists its correlations with
						// parameters 1 through its own index, so correlations[i-1] belongs to the
						// pair (i, index). Add throws on a repeated key, so each index may appear
						// only once.
						harvestProbIndex[0,0] = index;
						Harvest[0,0] = estimate;
						harvestStandardErrors[0,0] = se;
						// fill correlationByIndex
						for (int i = 1; i <= index; i++)
							correlationByIndex.Add(new IndexPair {
								Index1 = i,
								Index2 = index
							}, correlations[i-1]);
						for (int i = 1; i < numAges; i++) {
							ReadLine(reader, out index, out name, out estimate, out se, out correlations);
							harvestProbIndex[0,i] = index;
							Harvest[0,i] = estimate;
							harvestStandardErrors[0,i] = se;
							for (int j = 1; j <= index; j++) {
								correlationByIndex.Add(new IndexPair {
									Index1 = j,
									Index2 = index
								}, correlations[j-1]);
							}
						}
						for (int i = 1; i < numYears; i++) {
							for (int j = 0; j < numAges; j++) {
								ReadLine(reader, out index, out name, out estimate, out se, out correlations);
								harvestProbIndex[i,j] = index;
								Harvest[i,j] = estimate;
								harvestStandardErrors[i,j] = se;
								for (int k = 1; k <= index; k++) {
									correlationByIndex.Add(new IndexPair {
										Index1 = k,
										Index2 = index
									}, correlations[k-1]);
								}
							}
						}
					}
					else if (name == "survivalProbs") {
						// Only estimates and variances are kept, and no survival correlations are
						// recorded.
						Survival[0,0] = estimate;
						SurvivalVariances[0,0] = se * se;
						for (int i = 1; i < numAges; i++) {
							ReadLine(reader, out index, out name, out estimate, out se, out correlations);
							Survival[0,i] = estimate;
							SurvivalVariances[0,i] = se * se;
						}
						for (int i = 1; i < numYears; i++) {
							for (int j = 0; j < numAges; j++) {
								ReadLine(reader, out index, out name, out estimate, out se, out correlations);
								Survival[i,j] = estimate;
								SurvivalVariances[i,j] = se*se;
							}
						}
					}

					else if (name == "abundanceEstYear") {
						// Only the estimates are read here. Both abundance variance arrays are
						// computed after the file has been read.
						AnnualAbundance[0] = estimate;
						for (int i = 1; i < numYears; i++) {
							ReadLine(reader, out index, out name, out estimate, out se, out correlations);
							AnnualAbundance[i] = estimate;
						}
					}
					else if (name == "abundanceEst") {
						Abundance[0,0] = estimate;
						for (int i = 1; i < numAges; i++) {
							ReadLine(reader, out index, out name, out estimate, out se, out correlations);
							Abundance[0,i] = estimate;
						}
						for (int i = 1; i < numYears; i++) {
							for (int j = 0; j < numAges; j++) {
								ReadLine(reader, out index, out name, out estimate, out se, out correlations);
								Abundance[i,j] = estimate;
							}
						}
					}
				}
			}
			//calculate yearly covariance terms from harvest correlations
			for (int y1 = 0; y1 < numYears; y1++) {
				for (int a1 = 0; a1 < numAges; a1++) {
					for (int y2 = 0; y2 < numYears; y2++) {
						for (int a2 = 0; a2 < numAges; a2++) {
							// Keys are stored smaller index first, so Min/Max put the pair in that
							// order; indices 7 and 4 look up (4,7). A correlation of 0.5 with
							// standard errors 0.1 and 0.2 gives a covariance of 0.01.
							int index1 = Math.Min(harvestProbIndex[y1,a1],harvestProbIndex[y2,a2]);
							int index2 = Math.Max(harvestProbIndex[y1,a1],harvestProbIndex[y2,a2]);
							double correlation = correlationByIndex[new IndexPair{Index1 = index1, Index2 = index2}];
							HarvestCovariances[y1,a1,y2,a2] = correlation*harvestStandardErrors[y1,a1]*harvestStandardErrors[y2,a2];
						}
					}
					// The diagonal uses the parameter's correlation with itself, taken from the
					// (i,i) key.
					HarvestVariances[y1,a1] = HarvestCovariances[y1,a1,y1,a1];
				}
			}
			//calculate yearly, age, and year covariance terms
			if (HarvestAgingCovariances != null) {
				for (int y1 = 0; y1 < numYears; y1++) {
					for (int a1 = 0; a1 < numAges; a1++) {
						for (int y2 = 0; y2 < numYears; y2++) {
							int harvestIndex = harvestProbIndex[y1,a1];
							int agingIndex = agingProbIndex[y2];
							int index1 = Math.Min(harvestIndex,agingIndex);
							int index2 = Math.Max(harvestIndex,agingIndex);
							double correlation = correlationByIndex[new IndexPair{Index1 = index1, Index2 = index2}];
							HarvestAgingCovariances[y1,a1,y2] = correlation*harvestStandardErrors[y1,a1]*agingStandardErrors[y2];
						}
					}
				}
			}

			//calculate covariances of estimated abundance components
			for (int y = 0; y < numYears; y++) {
				CurrentYearHarvestProbabilities currentYearHarvestProbabilities =
					new CurrentYearHarvestProbabilities(y, Harvest, HarvestCovariances, HarvestAgingCovariances);
				ThetaCalculator thetaCalculator =
					new ThetaCalculator(y, Aging, AgingVariances,
						currentYearHarvestProbabilities);
				AbundanceVarianceCalculator varianceCalculator =
					new AbundanceVarianceCalculator(y, Abundance, thetaCalculator);
				for (int a = 0; a < numAges; a++) {
					AbundanceVariances[y,a] = varianceCalculator.Variance[a];
				}
				AnnualAbundanceCovarComponentCalculator covarianceCalculator =
					new AnnualAbundanceCovarComponentCalculator(y, Abundance, thetaCalculator);
				AnnualAbundanceVarianceCalculator annualAbundanceCalculator =
					new AnnualAbundanceVarianceCalculator(numAges, varianceCalculator, covarianceCalculator);
				AnnualAbundanceVariances[y] = annualAbundanceCalculator.Variance;
			}
		}

		/// <summary>
		/// Parses one record: index, name, estimate and standard error, followed by any number of
		/// correlation values. Trimming first keeps leading spaces from producing an empty first
		/// field. The invariant culture means a decimal point is expected whatever the machine's
		/// locale.
		/// </summary>
		private void ReadLine(StreamReader reader, out int index, out string name,
			out double estimate, out double se, out double[] correlations)
		{
			string[] parts = Regex.Split(reader.ReadLine().Trim(),"\\s+");
			index = Convert.ToInt32(parts[0]);
			name = parts[1];
			estimate = Convert.ToDouble(parts[2], CultureInfo.InvariantCulture);
			se = Convert.ToDouble(parts[3], CultureInfo.InvariantCulture);
			correlations = new double[parts.Length-4];
			for (int i = 4; i < parts.Length; i++) {
				correlations[i-4] = Convert.ToDouble(parts[i], CultureInfo.InvariantCulture);
			}

		}
	
	}
}
