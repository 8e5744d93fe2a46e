using ZalvaTo.Lib.Core.Extensions;
using ZalvaTo.Lib.Core.Resources;

namespace ZalvaTo.Lib.Core.ViewModels.Common
{
    /// <summary>
    /// Usage so far view model.
    /// </summary>
    public class UsageSoFarViewModel : BaseViewModel
    {
        /// <summary>
        /// Gets the total data.
        /// </summary>
        /// <value>The total data.</value>
        public string TotalData { get; private set; }

        /// <summary>
        /// Gets the your total so far.
        /// </summary>
        /// <value>Your total so far.</value>
        public string YourUsageSoFarText => LocalizedStrings.AccountLine_YourUsageSoFar;

        /// <summary>
        /// Gets the GB text.
        /// </summary>
        /// <value>The GB text.</value>
        public string GBText => LocalizedStrings.Gb;

        /// <summary>        
        /// Gets the your total so far accessibility label.
        /// </summary>
        /// <value>The your total so far accessibility label.</value>
        public string YourTotalSoFarAccessibilityLabel => $"{YourUsageSoFarText} {TotalData} {GBText}";

        /// <summary>
        /// Gets the name of the line.
        /// </summary>
        /// <value>The name of the line.</value>
        public string PlanName { get; private set; }

        /// <summary>
        /// Creates a new UsageSoFarViewModel instance.
        /// </summary>
        /// <param name="totalGB">Total GB.</param>
        /// <param name="planName">Line name.</param>
        /// <returns><see cref="UsageSoFarViewModel"/></returns>
        public static UsageSoFarViewModel NewInstance(double totalGB, string planName)
        {
            return new UsageSoFarViewModel(){
                TotalData = totalGB.ToDoubleWithDecimalPointsWithoutRounding(2),
                PlanName = planName.Contains(LocalizedStrings.Plan) ? planName : $"{planName} {LocalizedStrings.Plan}",
            };
        }
    }
}
