/*
 * Builds a tracking URL from a call name and a parameter dictionary, and hands it to the Sender
 * for queueing. Init must first get a non-empty host name to create the UrlBuilder. Until then,
 * Track logs an error and drops the event. Before the URL is built, every registered parameter
 * provider adds its entries to the same dictionary.
 */
using System.Collections.Generic;
using Alsanor.Tracking.Parameters;
using Alsanor.Tracking.Tools;

namespace Alsanor.Tracking
{
    public class TrackingCore
    {
        private readonly Sender _sender;
        protected List<IParameterProvider> _parameterProviders = new List<IParameterProvider>();
        protected UrlBuilder _urlBuilder;

        public TrackingCore(Sender sender)
        {
            _sender = sender;
        }

        public virtual void Init(string hostName)
        {
            if (string.IsNullOrEmpty(hostName))
            {
                Log.Error("TRACKING_CORE : HOSTNAME WAS NOT PROVIDED");
                // An empty or null host leaves _urlBuilder null, so later Track calls are
                // rejected.
                return;
            }

            _urlBuilder = new UrlBuilder(hostName);
        }

        public virtual void Track(string callName, Dictionary<string, object> data)
        {
            if (_urlBuilder == null)
            {
                Log.Error("TRACKING : TRIED TO CALL TRACK WITHOUT INITIALIZATION");
                return;
            }

            // A null data argument becomes an empty dictionary, so providers always get a
            // dictionary to fill.
            if (data == null)
                data = new Dictionary<string, object>();

            // The caller's dictionary is changed in place. Providers run in the order they were
            // added, so a later provider that assigns by key replaces an earlier value for that
            // key.
            AddParameters(data);
            var url = _urlBuilder.BuildUrl(callName, data);

            Log.Debug("TRACKING CORE : TRACK URL = " + url);

            _sender.Queue(url);
        }

        public virtual void AddParameterProvider(IParameterProvider provider)
        {
            _parameterProviders.Add(provider);
        }

        public virtual void RemoveParameterProvider(IParameterProvider provider)
        {
            // Removing a provider that was never added only logs an error and does not throw.
            if (_parameterProviders.Contains(provider))
            {
                _parameterProviders.Remove(provider);
            }
            else
            {
                Log.Error("TRACKING : FAILED TO REMOVE PARAMETER PROVIDER -> NOT FOUND");
            }
        }

        private void AddParameters(Dictionary<string, object> data)
        {
            foreach (var provider in _parameterProviders)
            {
                provider.AddParameters(data);
            }
        }
    }
}
