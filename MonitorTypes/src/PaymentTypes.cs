using System;
using System.Collections.Generic;

namespace MonitorAgent.Monitor.Types
{
	/// <summary>
	/// What the monitoring server tells the subscription wizard: the account, the rates and the
	/// payment options it accepts.
	/// </summary>
	public class PaymentContext
	{
		public AccountDetails Account;
		public Rates Rates;
		public string AuthCode;
		public bool SubscriptionsSupported;
		public bool CheckVATNumber;
		public bool CheckCreditCardNumberLuhnAlgorithm;
		public string[] SupportedCreditCards;
		public string[] EUCountryCodes;
		public string[] EUVATCountryCodes;
	}

	public class Rates
	{
		public int MinimumNumberOfComputers;
		public int MaximumNumberOfComputers;
		public int DefaultSuggestedNumberOfComputers;
		public decimal MinimumAcceptedPayment;
		public decimal VATRate;
		/// <summary>
		/// The yearly price of one computer, by the smallest number of computers it applies from.
		/// </summary>
		public List<SubscriptionRate> SubscriptionRates = new List<SubscriptionRate>();
	}

	public class SubscriptionRate
	{
		public int MinimumComputers;
		public decimal YearlyPricePerComputer;
	}

	public class PaymentRequest
	{
		public int NewNumberOfComputers;
		public DateTime NewExpirationDateTime;
		public InvoiceDetails InvoiceDetails;
		public PaymentDetails PaymentDetails;
		public string AuthReply;
	}

	public class InvoiceDetails
	{
		public string Name;
		public string CompanyName;
		public string Address;
		public string Country;
		public string Email;
		public VATNumber VATNumber;
	}

	public class PaymentDetails
	{
		public string CreditCardType;
		public string CreditCardNumber;
		public string CreditCardCardholderName;
		public string CreditCardExpiryDate;
		public string CreditCardCVNCode;
	}

	/// <summary>
	/// An EU VAT number: the country's VAT prefix and the number.
	/// </summary>
	public class VATNumber
	{
		public string CountryCode;
		public string Number;

		public VATNumber()
		{
		}

		public VATNumber(string countryCode, string number)
		{
			CountryCode = countryCode;
			Number = number;
		}

		public bool HasValue
		{
			get { return !string.IsNullOrEmpty(Number); }
		}

		public override bool Equals(object obj)
		{
			VATNumber other = obj as VATNumber;
			return other != null && other.CountryCode == CountryCode && other.Number == Number;
		}

		public override int GetHashCode()
		{
			return (CountryCode + Number).GetHashCode();
		}
	}

	/// <summary>
	/// A card issuer the server accepts, by its code.
	/// </summary>
	public class CreditCardType
	{
		public readonly string Code;

		private CreditCardType(string code)
		{
			Code = code;
		}

		public static CreditCardType Parse(string code)
		{
			return new CreditCardType(code);
		}

		public override string ToString()
		{
			return Code;
		}
	}

	/// <summary>
	/// Prices a subscription change from the account and the rates of a payment context: the
	/// computers added to the current period, and the new period for all computers.
	/// </summary>
	public class SubscriptionOperations
	{
		private readonly PaymentContext context;

		public SubscriptionOperations(PaymentContext context)
		{
			this.context = context;
		}

		public class SubscriptionPrice
		{
			public decimal OneYearPriceForAllComputers;
			public decimal UpgradePrice;
			public decimal TotalPrice;
			public bool UpgradeOnly;
		}

		public SubscriptionPrice CalculatePrice(int computers, DateTime expiryDate)
		{
			AccountDetails account = context.Account;
			decimal rate = YearlyRate(computers);
			SubscriptionPrice price = new SubscriptionPrice();
			price.OneYearPriceForAllComputers = rate * computers;
			DateTime start = DateTime.Today;
			if (account.IsSubscriber && account.SubscriptionExpiryDateNoTime.HasValue && account.SubscriptionExpiryDateNoTime.Value > start)
			{
				DateTime currentEnd = account.SubscriptionExpiryDateNoTime.Value;
				if (computers > account.ComputersLimit)
				{
					price.UpgradePrice = rate * (computers - account.ComputersLimit) * YearsBetween(start, currentEnd);
				}
				price.UpgradeOnly = expiryDate.Date == currentEnd;
				start = currentEnd;
			}
			decimal renewal = expiryDate.Date > start ? price.OneYearPriceForAllComputers * YearsBetween(start, expiryDate.Date) : 0;
			price.TotalPrice = decimal.Round((price.UpgradePrice + renewal) * (100 - account.DiscountPercentage) / 100, 2);
			price.UpgradePrice = decimal.Round(price.UpgradePrice, 2);
			return price;
		}

		/// <summary>
		/// The yearly price per computer of the highest rate band the number of computers reaches.
		/// </summary>
		private decimal YearlyRate(int computers)
		{
			decimal rate = 0;
			int band = -1;
			foreach (SubscriptionRate subscriptionRate in context.Rates.SubscriptionRates)
			{
				if (subscriptionRate.MinimumComputers <= computers && subscriptionRate.MinimumComputers > band)
				{
					band = subscriptionRate.MinimumComputers;
					rate = subscriptionRate.YearlyPricePerComputer;
				}
			}
			return rate;
		}

		private static decimal YearsBetween(DateTime from, DateTime to)
		{
			return (decimal)(to - from).TotalDays / 365m;
		}
	}
}
