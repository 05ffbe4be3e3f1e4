/*
 * MVC metadata attribute that copies its Mode and RemoveStyling values into the model metadata's
 * AdditionalValues under those two names. RemoveStyling defaults to true and Mode defaults to
 * TextBox.
 */
using System;
using System.Web.Mvc;

namespace solsarix.Utils.AntiXss
{
	[AttributeUsage(AttributeTargets.Property | AttributeTargets.Parameter, AllowMultiple = false)]
	public class FixXssAttribute : Attribute, IMetadataAware
	{
		public FixXssAttribute () { RemoveStyling = true; }
		public FixXssMode Mode { get; set; }
		public bool RemoveStyling { get; set; }

		public void OnMetadataCreated(ModelMetadata metadata)
		{
			metadata.AdditionalValues.Add("RemoveStyling", RemoveStyling);
			metadata.AdditionalValues.Add("Mode", Mode);
		}
	}
}
