/*
 * Turns an XML string into one of three strategy objects. GetStrategyByXML parses the text and
 * picks a private builder by the root element's name. Each builder sets the option from the first
 * child's name, and some also read a number. Errors are logged and yield null.
 */
using System;
using CymeLix.Entity;
using NorraTor.Function;
using System.Xml;

namespace CymeLix.Utils.Common
{
    /// <summary>
    /// 类型转化
    /// </summary>
    class Convertor
    {
        static Convertor _convertor = null;

        private Convertor() { }

        public static Convertor GetInstance()
        {
            if (_convertor == null)
                _convertor = new Convertor();
            return _convertor;
        }

        /// <summary>
        /// 根据堆的内容给定具体的策略
        /// </summary>
        /// <param name="xml"></param>
        /// <returns></returns>
        public BaseStrategy GetStrategyByXML(string xml)
        {
            BaseStrategy strategy = null;
            try
            {
                if (!String.IsNullOrEmpty(xml))
                {
                    XmlDocument xmlDoc = new XmlDocument();
                    // With no resolver, loading does not fetch external resources referenced by
                    // the XML.
                    xmlDoc.XmlResolver = null;
                    xmlDoc.LoadXml(xml);
                    XmlElement root = xmlDoc.DocumentElement;
                    // Root names are compared exactly; a root matching none of the three constants
                    // leaves the result null.
                    if (root.Name == BaseStrategy.SpecStrategyRoot)
                        strategy = this.getPosSpecStrategy(root);
                    else if (root.Name == BaseStrategy.LocStrategyRoot)
                        strategy = this.getLocStrategy(root);
                    else if (root.Name == BaseStrategy.OptimizePriceRoot)
                        strategy = this.getOptimizePriceStrategy(root);
                }
            }
            catch (Exception e) { CLLog.Error(e.Message, e); }
            return strategy;
        }

        private OptimizePriceStrategy getOptimizePriceStrategy(XmlElement xe)
        {
            OptimizePriceStrategy priceStrategy = new OptimizePriceStrategy();

            // Only the first child node is read, since the loop breaks at once; with no children
            // Option keeps the strategy's own default.
            foreach (XmlNode node in xe.ChildNodes)
            {
                priceStrategy.Option = priceStrategy.getOption(node.Name);
                break;
            }
            // The number comes from the root's whole trimmed inner text, so for a root whose only
            // child holds 12.5 the price becomes 12.5; text that does not parse sets the field to
            // 0.
            if (priceStrategy.Option == OptimizePriceStrategy.OptPriceOption.SpecPrice)
                float.TryParse(xe.InnerText.Trim(), out priceStrategy.Price);
            else if (priceStrategy.Option == OptimizePriceStrategy.OptPriceOption.MultiplyPercent)
                float.TryParse(xe.InnerText.Trim(), out priceStrategy.Percent);

            return priceStrategy;
        }

        private LocRivalStrategy getLocStrategy(XmlElement xe)
        {
            LocRivalStrategy locStrategy = new LocRivalStrategy();

            foreach (XmlNode node in xe.ChildNodes)
            {
                locStrategy.Option = locStrategy.GetOption(node.Name);
                break;
            }

            return locStrategy;
        }

        private PosSpecStrategy getPosSpecStrategy(XmlElement xe)
        {
            PosSpecStrategy posStrategy = new PosSpecStrategy();

            foreach (XmlNode node in xe.ChildNodes)
            {
                posStrategy.Option = posStrategy.GetOption(node.Name);
                break;
            }

            if (posStrategy.Option == PosSpecStrategy.SpecOption.PosSpec)
                int.TryParse(xe.InnerText.Trim(), out posStrategy.Position);

            return posStrategy;
        }
    }
}
