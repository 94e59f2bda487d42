/*
 * Charges a player the amount written in a world object's custom text, moving it from the player's
 * bank account to the object's credit account, and warns the player when the transfer fails.
 */
using Eco.Gameplay.Economy;
using Eco.Gameplay.Players;
using Eco.Gameplay.Utils;
using Eco.Shared.Localization;
using Eco.Shared.Services;
using Eco.Gameplay.Objects;
using Eco.Gameplay.Components;
using Eco.Gameplay.Economy.Transfers;
using Eco.Shared.Items;
namespace SyriTix
{
    internal class Trading
    {
        /// <summary>
        /// Returns true only when the transfer succeeds.
        /// </summary>
        public static bool pay(WorldObject obj, Player player)
        {
            Currency currency = obj.GetComponent<CreditComponent>().CreditData.Currency;
            BankAccount ObjAccount = obj.GetComponent<CreditComponent>().CreditData.BankAccount;
            string Text = obj.GetComponent<CustomTextComponent>().TextData.Text;
            string name = obj.Name;
            float payment;
            // The TryParse result is ignored, so text that is not a number leaves payment at 0.
            float.TryParse(Text, out payment);
            bool paid = Transfers.TryTransferNow(TransferType.Payment, player.User.BankAccount, ObjAccount, currency, payment, player.User, obj.Creator, Localizer.DoStr(""), Localizer.DoStr("Parking '" + name + "'"), true, true, false, false).Success;
            if (paid) return true;
            else
            {
                player.Msg(Localizer.DoStr("Not enough money to pay for entrance: " + payment.ToString() + " " + currency.Name), MessageCategory.Error);
                return false;
            }
        }
    }
}
