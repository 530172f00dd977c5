namespace Converter {

    public class PageMargins {

        private double left;

        private double top;

        private double right;

        private double bottom;

        public PageMargins(double leftMargin, double topMargin, double rightMargin, double bottomMargin) {
            left = leftMargin;
            top = topMargin;
            right = rightMargin;
            bottom = bottomMargin;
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

        public double Right {
            get {
                return right;
            }
            set {
                right = value;
            }
        }

        public double Bottom {
            get {
                return bottom;
            }
            set {
                bottom = value;
            }
        }
    }
}
