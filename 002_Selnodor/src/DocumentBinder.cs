using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Runtime.Serialization;
using FarPoint.Win.Spread;

namespace Selnodor
{
    /// <summary>
    /// Lets a document file (pages or a stamp) bring back only the types a document holds: the
    /// program's own, the table sheet's, and the values and collections of the framework they keep.
    /// Any other type in the file is refused with a SerializationException before it is made.
    /// </summary>
    internal sealed class DocumentBinder : SerializationBinder
    {
        private static readonly Type[] FrameworkTypes =
        {
            typeof(List<>), typeof(Dictionary<,>), typeof(KeyValuePair<,>), typeof(SortedSet<>),
            Comparer<int>.Default.GetType().GetGenericTypeDefinition(),
            EqualityComparer<int>.Default.GetType().GetGenericTypeDefinition(),
            typeof(Bitmap), typeof(Color), typeof(PointF), typeof(RectangleF), typeof(Size), typeof(SizeF),
            typeof(PaperSize), typeof(PaperSource)
        };

        public override Type BindToType(string assemblyName, string typeName)
        {
            Type type = Type.GetType(typeName + ", " + assemblyName, false);
            if (type == null || !IsDocumentType(type))
            {
                throw new SerializationException(typeName + " is not part of a document.");
            }
            return type;
        }

        private static bool IsDocumentType(Type type)
        {
            if (type.IsArray)
            {
                return IsDocumentType(type.GetElementType());
            }
            if (type.IsGenericType)
            {
                return FrameworkTypes.Contains(type.GetGenericTypeDefinition()) && type.GetGenericArguments().All(IsDocumentType);
            }
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || FrameworkTypes.Contains(type)
                || type.Assembly == typeof(ItiApp).Assembly || type.Assembly == typeof(SheetView).Assembly;
        }
    }
}
