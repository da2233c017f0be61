/*
 * Resolves expression variables against a target object: an identifier like "@Speed" reads the
 * target's ProtoMember-marked property named Speed through reflection, and anything else falls
 * back to the Variables dictionary.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using ProtoBuf;

public class ProtoExpressionAutoEvalContext : ProtoExpressionEvalContext
{
    private object _target;
    private List<PropertyInfo> _properties;

    public ProtoExpressionAutoEvalContext(object target, bool isEditor = false, Dictionary<string, object> variables = null)
        : base(isEditor, variables)
    {
        _target = target;
    }

    public override bool TryGetVariable(string identifier, out object value)
    {
        if (_target != null && identifier[0] == '@')
        {
            // Built once on the first '@' lookup, then reused for this target.
            if (_properties == null)
                _properties = _target.GetType().GetProperties().Where(x => x.IsDefined(typeof(ProtoMemberAttribute), true)).ToList();

            string propName = identifier.Substring(1);
            PropertyInfo property = _properties.Find(x => x.Name == propName);
            if (property != null)
            {
                value = property.GetValue(_target, null);
                return true;
            }
        }

        // An unmatched "@name" still reaches here with its '@' kept.
        if (Variables != null )
            return Variables.TryGetValue(identifier, out value);

        value = null;
        return false;

    }
}
