/*
 * Wraps an IParameterSet as ICdsParameterSet and caches wrapped parameters by Id. GetParameter
 * fills the cache lazily, and Parameters goes through GetParameter, so both return the same
 * wrapper instances. The constructor subscribes to the inner ParameterRemoved event, which drops
 * the cached wrapper whenever the inner set removes a parameter. Calls into the inner set run
 * through ElreVia.Singleton.Invoke.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using _3S.ElreVia.DeviceObject;
using Zallevia.ElreVia.Common;
using Zallevia.ElreVia.Contract;
using Zallevia.ElreVia.Contract.Parameter;

namespace Zallevia.FunctionTool.ElreViaService.Parameter;

internal class ParameterSet : Wrapper<IParameterSet>, ICdsParameterSet
{
    private static readonly Log _logger = new(MethodBase.GetCurrentMethod().DeclaringType);

    /// <summary>
    /// Keyed by parameter Id; entries are added only in GetParameter and removed only by the
    /// ParameterRemoved handler.
    /// </summary>
    private readonly Dictionary<long, ICdsParameter> _parameters;

    public ParameterSet(IParameterSet parameterSet)
        : base(parameterSet)
    {
        _parameters = new Dictionary<long, ICdsParameter>();
        InnerObject.ParameterRemoved += _parameterSet_ParameterRemoved;
    }

    private void _parameterSet_ParameterRemoved(object sender, ParameterEventArgs e)
    {
        // Dictionary.Remove returns false for an absent key, so removing a parameter that was
        // never cached does no harm.
        _parameters.Remove(e.Parameter.Id);
    }

    public long AddParameter(long lId, string stName, CdsAccessRight onlineaccess, CdsAccessRight offlineaccess,
        CdsChannelType channeltype, string stType)
    {
        return ElreVia.Singleton.Invoke(() =>
        {
            _logger.Debug(() => string.Format("ParameterSet.AddParameter({0}, '{1}', {2}, {3}, {4}, '{5}')", lId,
                stName, onlineaccess, offlineaccess, channeltype, stType));
            // The Cds enums are cast by their numeric value, so they must keep the same underlying
            // values as AccessRight and ChannelType.
            return InnerObject.AddParameter(lId, stName, (AccessRight)onlineaccess, (AccessRight)offlineaccess, (ChannelType)channeltype, stType).Id;
        });
    }

    public ICdsParameter GetParameter(long lParameterId)
    {
        return ElreVia.Singleton.Invoke(() =>
        {
            _logger.Debug(() => string.Format("ParameterSet.GetParameter({0})", lParameterId));
            // On a cache hit the stored wrapper is returned; on a miss the inner parameter is
            // wrapped and stored, so later calls for the same Id return the same instance.
            if (_parameters.TryGetValue(lParameterId, out var value))
            {
                return value;
            }

            var parameter = InnerObject.GetParameter(lParameterId);
            // A missing parameter is not cached, so each later lookup of that Id queries the inner
            // set again and logs the error again.
            if (parameter is null)
            {
                _logger.Error(() => $"Parameter with ID {lParameterId} not found!");
                return null;
            }

            value = parameter.Wrap();
            _parameters.Add(lParameterId, value);
            return value;
        });
    }

    public void RemoveParameter(long lId)
    {
        ElreVia.Singleton.Invoke(() =>
        {
            _logger.Debug(() => string.Format("ParameterSet.RemoveParameter({0})", lId));
            InnerObject.RemoveParameter(lId);
        });
    }

    /// <summary>
    /// Only IParameter items are kept, and each one is resolved through GetParameter, so the
    /// returned list shares the cache.
    /// </summary>
    public IEnumerable<ICdsParameter> Parameters => ElreVia.Singleton.Invoke(() =>
        InnerObject.OfType<IParameter>().Select(p => GetParameter(p.Id)).ToList());
}
