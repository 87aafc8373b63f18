/*
 * Exception thrown by QuadTreeNode.Insert that carries the duplicate point as an object, so a
 * catch block can recover it.
 */
using System;

namespace AMeshModel
{
    public class DuplicatePointException : Exception
    {
        public object Point;
        public DuplicatePointException(object point) {
            this.Point = point;
         }
    }
}
