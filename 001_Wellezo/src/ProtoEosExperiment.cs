/*
 * Describes an experiment record (derived id 131) with a default value, comma-separated lists of
 * allowed variants and variables, and per-variant value validators. isValidVariant and
 * isValidVariable accept anything when their list is null or empty; otherwise they need an exact
 * entry match. A ValueValidator uses the same list matching to decide whether it covers a variant
 * and variable, and then evaluate runs its expression.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using ProtoBuf;

[ProtoContract]
[ProtoEosExperimentValidator]
[ProtoDerivedFromData(131, typeof(ProtoData))]
public class ProtoEosExperiment : ProtoData {
    public const char SEPARATOR = ',';
    public const string HOLDOUT_VARIANT_NAME = "holdout";

    public ProtoEosExperiment() {
    }

    [ProtoContract]
    public class ValueValidator {
        [ProtoMember(1, IsRequired = false)] //SEPERATED LIST WOOT!@#
        public string variants;
        [ProtoMember(2, IsRequired = false)] //SEPERATED LIST WOOT!@#
        public string variables;
        [ProtoMember(3, IsRequired = false)]
        public ProtoExpression validator;

        public ValueValidator() {
        }

        /// <summary>
        /// Split entries are not trimmed, so with variants "a, b" the second entry is " b" and "b"
        /// does not match. An empty list matches every variant, and unlike isValidVariant there is
        /// no holdout exception here.
        /// </summary>
        public bool matchesVariant( string variant ) {
            if( string.IsNullOrEmpty( variants ) ) {
                return true;
            }

            string[] variantsList = variants.Split( SEPARATOR );
            if( Array.IndexOf( variantsList, variant ) >= 0 ) {
                return true;
            }

            return false;
        }

        public bool matchesVariable( string variable ) {
            if( string.IsNullOrEmpty( variables ) ) {
                return true;
            }

            string[] variablesList = variables.Split( SEPARATOR );
            if( Array.IndexOf( variablesList, variable ) >= 0 ) {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns true only when both the variant list and the variable list accept their
        /// argument.
        /// </summary>
        public bool matches( string variant, string variable ) {
            if( !matchesVariant( variant ) ) {
                return false;
            }

            if( !matchesVariable( variable ) ) {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Exposes the four strings to the expression under the keys experiment, variant, variable
        /// and value. It returns false whenever EvaluateOrDefault falls back to its default.
        /// </summary>
        public bool evaluate( string experiment, string variant, string variable, string value ) {
            Dictionary<string, object> context = new Dictionary<string, object>();
            context["experiment"] = experiment;
            context["variant"] = variant;
            context["variable"] = variable;
            context["value"] = value;

            ProtoExpressionEvalContext evalContext = new ProtoExpressionEvalContext( false, context );

            return validator.EvaluateOrDefault( false, evalContext );
        }
    }

    [ProtoMember(2, IsRequired = false)]
    public string defaultValue { get; set; }

    [ProtoMember(3, IsRequired = false)] //SEPERATED LIST WOOT!@#
    public string variants;

    [ProtoMember(4, IsRequired = false)] //SEPERATED LIST WOOT!@#
    public string variables;

    [ProtoMember(5, IsRequired = false)]
    public ValueValidator[] validators;

    [ProtoMember(6, IsRequired = false)]
    public bool isGuild;

    public bool isValidVariant( string variant ) {
        if( string.IsNullOrEmpty( variants ) ) {
            return true;
        }

        string[] variantsList = variants.Split( SEPARATOR );
        if( Array.IndexOf( variantsList, variant ) >= 0 ) {
            return true;
        }

        // The holdout variant is valid even when a non-empty list omits it. With variants "a,b",
        // "holdout" passes while "c" fails.
        if( variant == HOLDOUT_VARIANT_NAME ) {
            return true;
        }

        return false;
    }

    public bool isValidVariable( string variable ) {
        if( string.IsNullOrEmpty( variables ) ) {
            return true;
        }

        string[] variablesList = variables.Split( SEPARATOR );
        if( Array.IndexOf( variablesList, variable ) >= 0 ) {
            return true;
        }

        return false;
    }
}
