namespace ZalneZa.Repository.OldClient.Configuration {
    using global::ZalneZa.Common.Xml;
    
    /// <summary>
    /// Each sink is optional and may be null. A null sink is neither copied nor saved.
    /// </summary>
    public class LogServiceSinks {

        #region Construct

        internal LogServiceSinks() {
        }

        #endregion

        #region Properties

        public TextFileSink TextFileSink {
            get;
            set;
        }

        public SystemLogSink SystemLogSink {
            get;
            set;
        }

        public CustomSink CustomSink {
            get;
            set;
        }

        #endregion

        #region Copy Operations

        /// <summary>
        /// Sinks that are null stay null in the copy.
        /// </summary>
        internal LogServiceSinks DeepCopy() {
            LogServiceSinks result = new LogServiceSinks();

            if (this.TextFileSink != null) {
                result.TextFileSink = this.TextFileSink.DeepCopy();
            }

            if (this.SystemLogSink != null) {
                result.SystemLogSink = this.SystemLogSink.DeepCopy();
            }

            if (this.CustomSink != null) {
                result.CustomSink = this.CustomSink.DeepCopy();
            }
            return result;
        }

        #endregion

        #region Save Operations

        /// <summary>
        /// Only sinks that are set are written, so with none set the LogServiceSinks element is
        /// empty.
        /// </summary>
        internal void Save(XmlBuilder builder) {
            builder.BeginElement("LogServiceSinks");

            if (this.TextFileSink != null) {
                this.TextFileSink.Save(builder);
            }

            if (this.SystemLogSink != null) {
                this.SystemLogSink.Save(builder);
            }

            if (this.CustomSink != null) {
                this.CustomSink.Save(builder);
            }

            builder.EndElement();
        }

        #endregion
        
        #region Load Operations

        /// <summary>
        /// If the element is missing, the current sinks are kept. Otherwise each sink is probed in
        /// this fixed order, and a sink whose Load returns false is set to null.
        /// </summary>
        internal void Load(XmlLoader loader) {
            if (loader.SelectElement("LogServiceSinks")) {

                this.TextFileSink = new TextFileSink();
                if (!this.TextFileSink.Load(loader)) {
                    this.TextFileSink = null;
                }

                this.SystemLogSink = new SystemLogSink();
                if (!this.SystemLogSink.Load(loader)) {
                    this.SystemLogSink = null;
                }

                this.CustomSink = new CustomSink();
                if (!this.CustomSink.Load(loader)) {
                    this.CustomSink = null;
                }

                loader.UnselectElement();
            }
        }

        #endregion
    }
}
