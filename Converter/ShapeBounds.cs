/*
 * A mutable holder for a shape's left edge, top edge, width and height as doubles. The constructor
 * takes them in that order, and each property reads or writes one field without checks.
 */
namespace Converter {

    public class ShapeBounds {

        private double left;

        private double top;

        private double width;

        private double height;

        /// <summary>
        /// No right or bottom edge is stored, so setting Left or Top moves the box without changing
        /// its size.
        /// </summary>
        public ShapeBounds(double leftEdge, double topEdge, double shapeWidth, double shapeHeight) {
            left = leftEdge;
            top = topEdge;
            width = shapeWidth;
            height = shapeHeight;
        }

        public double Left {
            get {
                return left;
            }
            set {
                left = value;
            }
        }

        public double Top {
            get {
                return top;
            }
            set {
                top = value;
            }
        }

        public double Width {
            get {
                return width;
            }
            set {
                width = value;
            }
        }

        public double Height {
            get {
                return height;
            }
            set {
                height = value;
            }
        }
    }
}
