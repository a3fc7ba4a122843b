using System.Collections.Generic;
using UnityEngine;

public class VerticesGenerator {
	private const float SS = 1;

	/**
	 * Tra ve mat cat cua cac cot building:
	 * Mat plane nay duoc bieu dien boi mot list 3 chieu: list cac luu
	 * Lay (i, j) trong luu i, j se co dinh ve toa do (x, z)
	 */
	public static List<List<Vector3>> Get(List<List<Cell>> rows) {
		int meshCounter = 0; // so luong mesh (hoac so luong thanh building doc tren luu)

		// Tim ra tung mesh thuoc luu nao

		Dictionary<int, List<Cell>> startPos = new Dictionary<int, List<Cell>> (); // vi tri dau cua tung mesh
		Dictionary<int, List<Cell>> endPos = new Dictionary<int, List<Cell>> (); // vi tri cuoi cua tung mesh

		// Tim xuoi tu tren xuong duoi
		for (int i = 0; i < rows.Count; i++) {
			// Tim ra ly cac ly de danh so mesh
			Dictionary<int, List<Cell>> cells = new Dictionary<int, List<Cell>> ();
			for (var j = 0;  j < rows[i].Count;  j++) {
				Cell cell = rows[i][j];
				// Row and column are stored for Convert, which compares columns between rows.
				cell.ir = i;
				cell.ic = j;
				// Cells already numbered by the look-ahead below keep their number.
				if (cell.isSolid && cell.mesh == 0) {
					// The cell above is preferred over the left neighbour.
					if (i > 0 && rows [i - 1] [j].isSolid) { // truong hop o tren da so mau
						cell.mesh = rows [i - 1] [j].mesh;
					} else if (j > 0 && rows [i] [j - 1].isSolid) { // neu o phia truoc da so mau
						cell.mesh = rows [i] [j - 1].mesh;
					} else if (i > 0 && j + 1 < rows[i].Count && rows[i][j+1].isSolid) { // neu tren-duoi re khong so mau va o sau so mau
						if (rows [i - 1] [j + 1].isSolid) {// truong hop o tren-phai da so mau
							cell.mesh = rows [i] [j + 1].mesh = rows [i - 1] [j + 1].mesh;
						} else if (j + 2 < rows[i].Count && rows[i][j+2].isSolid && rows[i-1][j+2].isSolid) {//neu truong hop o tren-2phai da so mau
							cell.mesh = rows [i][j+1].mesh = rows [i][j+2].mesh = rows [i-1][j+2].mesh;
						} else {
							cell.mesh = ++meshCounter;
						}
					} else { // Cac truong hop con lai
						cell.mesh = ++meshCounter;
					}
				}
				if (cell.isSolid) {
					if (!cells.ContainsKey (cell.mesh)) {
						cells.Add (cell.mesh, new List<Cell> ());
					}
					cells [cell.mesh].Add (cell);
				}
			}
			// Dua vao bien start-end de tinh toan bien cua mat phang
			foreach (KeyValuePair<int, List<Cell>> kv in cells) {
				if (!startPos.ContainsKey (kv.Key)) {
					startPos.Add (kv.Key, new List<Cell> ());
					endPos.Add (kv.Key, new List<Cell> ());
				}
				startPos [kv.Key].Add (kv.Value [0]);
				endPos [kv.Key].Add (kv.Value [kv.Value.Count - 1]);
			}
		}

		List<List<Vector3>> ver = new List<List<Vector3>> ();
		foreach (KeyValuePair<int, List<Cell>> kv in endPos) {
			List<Cell> ends = kv.Value;
			// The ends get dx 1, the right edge of the cell. The starts are appended in reverse so
			// the outline goes down the right side and back up the left.
			List<Cell> starts = startPos [kv.Key];
			List<Vector3> v1 = Convert (ends, 1 * SS);
			List<Vector3> v2 = Convert (starts, 0 * SS);
			for (int j = v2.Count - 1; j >= 0; j--) {
				v1.Add (v2 [j]);
			}
			ver.Add (v1);
		}
		return ver;
	}

	/**
	 * Convert cac o toa do sang o toa do
	 */
	private static List<Vector3> Convert(List<Cell> cells, float dx) {
		List<Vector3> list = new List<Vector3>();
		// Phan bien left hoac right cua mot countor
		list.Add(cells[0].pos + new Vector3(dx, 0, 0));
		list.Add(cells[0].pos + new Vector3(dx, 0, 1));
		for (int i = 1; i < cells.Count; i++) {
			// In the same column as the previous row, the last corner is stretched to this row's
			// far edge instead of adding a point on the same line.
			if (cells[i].ic == cells[i - 1].ic) { // truong hop dinh cot bang nhau thi cap nhat vi tri z (nam tren mot duong thang cot)
				list[list.Count - 1] = cells[i].pos + new Vector3(dx, 0, 1);
			} else { // dinh cot khac nhau thi cap nhat x va z (mot duong thang nam tren hai hang)
				list.Add(cells[i].pos + new Vector3(dx, 0, 0));
				list.Add(cells[i].pos + new Vector3(dx, 0, 1));
			}
		}
		return list;
	}

	// Mot o kich thuoc 1 x 1
	public class Cell {
		/// <summary>
		/// The cell covers pos to pos + (1, 0, 1).
		/// </summary>
		public Vector3 pos; // int (x, z)
		public bool isSolid; // Xac dinh o trong hay ko
		public int mesh; // can ve mesh
		public int ir; // int (i, j) vi tri o tren luu (hang)
		public int ic; // int (i, j) vi tri o tren luu (cot)

		public Cell(bool isSolid) {
			this.isSolid = isSolid;
		}
	}
}
