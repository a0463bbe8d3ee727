// Stand-in for the XCharts plug-in's LineChart (no drawing here): a chart keeps its x-axis labels and its series'
// values; past maxCacheDataNumber (0 = no limit) the oldest label or point is dropped. A serie that AddData names
// but the chart lacks is added (in Unity the scene sets the series up).
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace XCharts
{
    public class SerieData
    {
        public List<double> data = new List<double>();   // [x index, y value], as XCharts keeps a line point
        public string name;
    }

    public class Serie
    {
        public string name;
        public List<SerieData> data = new List<SerieData>();
        public List<double> yData { get { return data.Select(d => d.data[1]).ToList(); } }
        public void ClearData() { data.Clear(); }
    }

    public class Series
    {
        public List<Serie> list = new List<Serie>();
        public int Count { get { return list.Count; } }
        public void ClearData() { foreach (Serie s in list) s.ClearData(); }
    }

    public class XAxis
    {
        public List<string> data = new List<string>();
    }

    public class BaseChart : MonoBehaviour
    {
        [System.NonSerialized] public Series series = new Series();
        public int maxCacheDataNumber;

        public SerieData AddData(int serieIndex, double data, string dataName = null)
        {
            if (serieIndex < 0) return null;
            while (series.list.Count <= serieIndex) series.list.Add(new Serie { name = "serie" + series.list.Count });
            Serie s = series.list[serieIndex];
            var d = new SerieData { name = dataName };
            d.data.Add(s.data.Count);
            d.data.Add(data);
            s.data.Add(d);
            while (maxCacheDataNumber > 0 && s.data.Count > maxCacheDataNumber) s.data.RemoveAt(0);
            return d;
        }
    }

    public class CoordinateChart : BaseChart
    {
        [System.NonSerialized] public List<XAxis> xAxises = new List<XAxis> { new XAxis() };
        public XAxis xAxis0 { get { return xAxises[0]; } }

        public void ClearAxisData() { foreach (XAxis a in xAxises) a.data.Clear(); }
        public void AddXAxisData(string category, int xAxisIndex = 0)
        {
            List<string> d = xAxises[xAxisIndex].data;
            d.Add(category);
            while (maxCacheDataNumber > 0 && d.Count > maxCacheDataNumber) d.RemoveAt(0);
        }
    }

    public class LineChart : CoordinateChart
    {
    }
}
