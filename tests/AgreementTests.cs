/*
 * Checks both agreement methods on 20-character answer strings. Identical strings score 100 and
 * all-1 against all-5 scores 0, with partial gaps scored in between. A string of the wrong length,
 * or with a character outside 1 to 5, throws ArgumentException.
 */
using System;
using Xunit;

namespace EVVEVAN.FV2016.Service.Tests
{
    public class AgreementTests
    {
        private const string AllOnes = "11111111111111111111";
        private const string AllFives = "55555555555555555555";

        [Fact]
        public void EuclideanDistanceScoresFromIdenticalToOpposite()
        {
            var method = new EuclideanDistanceMethod();
            Assert.Equal(100, method.Agreement(AllOnes, AllOnes));
            Assert.Equal(0, method.Agreement(AllOnes, AllFives));
            // Eight answers 4 apart: distance sqrt(8*16), max sqrt(20*16), 100*(1-sqrt(0.4)) = 36.75.
            Assert.Equal(37, method.Agreement(AllOnes, "55555555111111111111"));
        }

        [Fact]
        public void TaxiCabDistanceScoresTheSummedGap()
        {
            var method = new TaxiCabDistanceMethod();
            Assert.Equal(0, method.Agreement(AllOnes, AllFives));
            // A summed gap of 8 out of 80.
            Assert.Equal(90, method.Agreement(AllOnes, "55111111111111111111"));
        }

        [Fact]
        public void AnswerStringsOfWrongLengthOrRangeAreRejected()
        {
            Assert.Throws<ArgumentException>(() => new EuclideanDistanceMethod().Agreement(AllOnes, "1111"));
            Assert.Throws<ArgumentException>(() => new TaxiCabDistanceMethod().Agreement(AllOnes, "61111111111111111111"));
            // Shows that the first argument is validated as well as the second.
            Assert.Throws<ArgumentException>(() => new TaxiCabDistanceMethod().Agreement("x1111111111111111111", AllOnes));
        }
    }
}
