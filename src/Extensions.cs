using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace Dratavo.Radium.Addons.Migration
{
    static class Extensions
    {
        /// <summary>
        /// The lookup uses the static type TObj, not the runtime type, and finds only fields
        /// declared there, not inherited private ones. If nothing matches, GetField returns null
        /// and SetValue throws.
        /// </summary>
        public static void SetPrivateField<TObj, TValue>(this TObj obj, String fieldName, TValue value)
        {
            var field = typeof(TObj).GetField(fieldName, BindingFlags.Instance | BindingFlags.NonPublic);
            field.SetValue(obj, value);
        }

        /// <summary>
        /// Unlike SetPrivateField, this uses the runtime type. A missing field makes GetField
        /// return null and the next line throw, and a wrong TValue throws on the cast.
        /// </summary>
        public static TValue GetPrivateField<TValue>(this object obj, String fieldName)
        {
            var field = obj.GetType().GetField(fieldName, BindingFlags.Instance | BindingFlags.NonPublic);
            return (TValue) field.GetValue(obj);
        }

        #region Get Property Name Helpers

        /// <summary>
        /// Helper to resolve a member expression to the string member name
        /// </summary>
        public static string GetPropertyName<TObj, TProperty>(TObj obj, Expression<Func<TObj, TProperty>> propertyExpression)
        {
            // obj only lets the compiler infer TObj; its value is never read.
            return Extensions.GetPropertyNameInternal(propertyExpression);
        }

        /// <summary>
        /// Helper to resolve a member expression to the string member name
        /// </summary>
        public static string GetPropertyName<TObj>(TObj obj, Expression<Func<TObj, Object>> propertyExpression)
        {
            return Extensions.GetPropertyNameInternal(propertyExpression);
        }

        /// <summary>
        /// Helper to resolve a member expression to the string member name
        /// </summary>
        public static string GetPropertyName<TObj, TProperty>(this Expression<Func<TObj, TProperty>> propertyExpression)
        {
            return Extensions.GetPropertyNameInternal(propertyExpression);
        }

        /// <summary>
        /// Helper to resolve a member expression to the string member name
        /// </summary>
        public static string GetPropertyName<TObj>(this Expression<Func<TObj, Object>> propertyExpression)
        {
            return Extensions.GetPropertyNameInternal(propertyExpression);
        }

        /// <summary>
        /// Helper to resolve a member expression to the string member name
        /// </summary>
        public static string GetPropertyName<T>(this Expression<Func<T>> propertyExpression)
        {
            return Extensions.GetPropertyNameInternal(propertyExpression);
        }

        /// <summary>
        /// Helper to resolve a member expression to the string member name
        /// </summary>
        public static string GetPropertyName(this Expression<Func<Object>> propertyExpression)
        {
            return Extensions.GetPropertyNameInternal(propertyExpression);
        }

        static string GetPropertyNameInternal(LambdaExpression propertyExpression)
        {
            var memberExpression = propertyExpression.Body as MemberExpression;

            // A lambda typed Func<T, Object> that returns a value-type property wraps the access
            // in a Convert node, so the member sits under the unary operand. Example: x =>
            // x.Count.
            if (memberExpression == null)
            {
                // Any other body shape fails this cast with InvalidCastException instead of
                // reaching the ArgumentException below.
                var unaryExpression = (UnaryExpression)propertyExpression.Body;
                memberExpression = unaryExpression.Operand as MemberExpression;
            }

            if (memberExpression == null)
                throw new ArgumentException("Invalid argument", "propertyExpression");

            var property = memberExpression.Member as PropertyInfo;

            // Fields are rejected even though they are members. Only the last member of a chain is
            // named: () => a.B.C gives "C".
            if (property == null)
                throw new ArgumentException("Argument is not a property", "propertyExpression");

            return memberExpression.Member.Name;
        }

        #endregion

        #region Linq Helpers

        /// <summary>
        /// This performs a union of the two collections. Elements that the equalityComparer delegate
        /// matches in both collections are combined through the mergedInstanceSelector delegate; all
        /// other elements are returned as they are.
        /// </summary>
        /// <typeparam name="T">Type of the objects that the IEnumerable is over</typeparam>
        /// <param name="v5s">First collection</param>
        /// <param name="v6s">Second collection</param>
        /// <param name="equalityComparer">Decides whether two elements match</param>
        /// <param name="mergedInstanceSelector">Combines two matching elements into one</param>
        /// <returns>The merged elements, followed by the unmatched elements of the second and then the first collection</returns>
        public static IEnumerable<T> Union<T>(this IEnumerable<T> v5s, IEnumerable<T> v6s, Func<T, T, bool> equalityComparer, Func<T, T, T> mergedInstanceSelector) where T : class
        {
            // When one side is null, return the other as the union.
            if (v5s == null) return v6s;
            // These early returns hand back the other sequence unchanged, null elements included.
            // When both are null the result is null.
            if (v6s == null) return v5s;

            // Force these to be List<T> so it can be removed from without exception
            var firstCollection = new List<T>(v5s.Where(v5 => v5 != null));
            // Matched first-side items are collected here and removed after the loop, because
            // removing from firstCollection while iterating it would throw.
            var toBeRemoved = new List<T>();
            // Null elements are dropped from both sides, so the comparer and selector never
            // receive null.
            var secondCollection = new List<T>(v6s.Where(v6 => v6 != null));
            var mergedInstances = new List<Tuple<T, T>>();

            // All elements that are in first, that are also in the second collection
            foreach (var v5 in firstCollection)
            {
                // Each first element takes the earliest still-unmatched second element that the
                // comparer accepts. Removing that element means no second element is merged twice.
                var matchingV6 = secondCollection.FirstOrDefault(b => equalityComparer(v5, b));
                if (matchingV6 != null)
                {
                    mergedInstances.Add(new Tuple<T, T>(v5, matchingV6));
                    secondCollection.Remove(matchingV6);
                    toBeRemoved.Add(v5);
                }
            }

            // Remove all matched instances.
            foreach (var v5 in toBeRemoved) firstCollection.Remove(v5);

            // Get our merged instances and spit out the data we expect.
            var merged = mergedInstances.Select(t => mergedInstanceSelector(t.Item1, t.Item2));
            // The order is merged pairs, then leftover second elements, then leftover first
            // elements. Example: first [A, B] and second [B2, C], with B matching B2, give
            // [merge(B, B2), C, A]. The selector runs lazily, each time the result is enumerated.
            return merged.Concat(secondCollection.Concat(firstCollection));
        }

        #endregion
    }
}
