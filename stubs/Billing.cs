// Stand-in for the app store's billing service: it charges nothing and answers every purchase
// unpaid. Only a test's own call can set it to paid.
using System;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Tests")]

public static class Billing
{
	internal static bool paid;

	/// <summary>
	/// Asks the store for the product: true only when it is paid.
	/// </summary>
	public static bool Buy(int product)
	{
		Console.WriteLine("Billing: product " + product + (paid ? " paid" : " unpaid"));
		return paid;
	}
}
