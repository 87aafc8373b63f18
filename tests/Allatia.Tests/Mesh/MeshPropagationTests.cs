using System;
using System.Reflection;
using AMeshModel;
using Xunit;

namespace Allatia.Tests.Mesh
{
    /// <summary>
    /// The mesh planner's propagation settings: the custom Hata model and the "Propagation Model
    /// Details" window.
    /// </summary>
    public class MeshPropagationTests
    {
        const BindingFlags bf = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static;

        /// <summary>
        /// A copy (as the Custom Hata dialog edits) has coefficients of its own: editing one model
        /// leaves the other's unchanged.
        /// </summary>
        [Fact]
        public void CopiedHataKeepsItsOwnCoefficients()
        {
            var original = new CustomHata();
            var copy = new CustomHata(original);
            copy.coeff[6] = 10;
            original.coeff[1] = 70;
            Assert.Equal(0, original.coeff[6]);
            Assert.Equal(69.55, copy.coeff[1]);
        }
    }
}
